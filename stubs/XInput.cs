// Stand-in for the XInputDotNetPure pad library: there is no pad here, so it keeps the motor
// speeds that it is given.
namespace XInputDotNetPure
{
	public enum PlayerIndex
	{
		One
	}

	public static class GamePad
	{
		public static float LeftMotor;
		public static float RightMotor;

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			LeftMotor = leftMotor;
			RightMotor = rightMotor;
		}
	}
}
