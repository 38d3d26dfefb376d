/*
 * A remote config row: Data's id and key plus a string value. The constants are key names, read as
 * DataBase.Get<RemoteConfig>(RemoteConfig.IS_ON).value.
 */
namespace Lanlezo.Statics
{
	//======================================================
	public class RemoteConfig : Data
	{
		public const string IS_ON = "IS_ON";
		public const string IS_N_SECSHOW = "IS_N_SECSHOW";
		public const string IS_START_LV = "IS_START_LV";
		public const string IS_INTERVAL = "IS_INTERVAL";
		public const string SPEED_PL = "SPEED_PL";
		public const string SPEED_ST = "SPEED_ST";
		public const string RV_SPEED_INTERVAL = "RV_SPEED_INTERVAL";
		public const string RV_MONEY_INTERVAL = "RV_MONEY_INTERVAL";
		public const string UPGRADE_ENABLED = "UPGRADE_ENABLED";

		public string value;
	}
}
