// Stand-in for the Vibration plug-in, a device: it vibrates nothing and prints the buzz.
public static class Vibration
{
	public static void Vibrate(long milliseconds) => System.Console.WriteLine("buzz " + milliseconds);
}
