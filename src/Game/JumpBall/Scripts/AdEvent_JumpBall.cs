/// <summary>
/// JumpBall's ad events. Its game code is not in this project, so there is no listener to register.
/// </summary>
public class AdEvent_JumpBall
{
	public static void initEvent()
	{
	}
}
