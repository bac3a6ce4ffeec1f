/// <summary>
/// String constants naming message types: account sign-in, system keep-alive, error, client report
/// and option lookup, plus ball and withdrawal messages whose values differ from their field names.
/// The first four are mutable static fields and the rest are readonly, so only those four can be
/// reassigned at runtime.
/// </summary>
public class MessageTypeEum
{

	public static string StartGame = "SartGame";
	public static string Message2 = "bbbb";
	public static string Message3 = "cccc";
	public static string Message4 = "dddd";
	//账号系统 3 	
	public static readonly string account_sign_in_social = "account_sign_in_social";
	//系统 4	
	public static readonly string system_keep_alive = "system_keep_alive";
	public static readonly string system_error = "system_error";
	public static readonly string system_client_report = "system_client_report";

	//QIU
	public static readonly string Ball_getMyEat = "redHong_m103001"; //我的吃
	public static readonly string Ball_getBallState = "redHong_m103002"; //网格状态
	public static readonly string Ball_openBall = "redHong_m103003"; //开拆

	//公共消息
	public static readonly string Ball_Withdrawal = "redHong_m103004"; //提现
	public static readonly string Ball_getKnapsackOrders = "redHong_m103005";
	public static readonly string system_getGameOptionValue = "system_getGameOptionValue";
}
