/*
 * Tells Android's BackupManager that app data changed, passing the application identifier, and
 * creates the class handle once.
 */
using UnityEngine;

public class AndroidBackup
{
    static AndroidJavaObject pluginClass;
	
	public static void DataChanged()
	{
		if (pluginClass == null)
		{
			pluginClass = new AndroidJavaClass("android.app.backup.BackupManager");
		}
		pluginClass.CallStatic("dataChanged", Application.identifier);
	}
}
