using System.Configuration;

/// <summary>
/// The device families this installation serves and its licence kind. The model lists hold
/// quoted model names ('M60','M70') for SQL IN lists; devicemodel picks the edition's family.
/// </summary>
public static partial class WebSocketLoader
{
    public static int devicemodel = 0;
    public static string Useraccess = "";
    public static string M60devicelist = "''";
    public static string Fcarddevicelist = "''";
    public static string Pafisdevicelist = "''";
    public static string Smakbiodevicelist = "''";
    public static string timmydevicelist = "''";
    public static string DefaultDevice = "''";

    /// <summary>
    /// Reads the model lists and the device family from the configuration.
    /// </summary>
    public static void loaddevice()
    {
        M60devicelist = ConfigurationManager.ConnectionStrings["M60devicelist"].ConnectionString;
        Fcarddevicelist = ConfigurationManager.ConnectionStrings["Fcarddevicelist"].ConnectionString;
        Pafisdevicelist = ConfigurationManager.ConnectionStrings["Pafisdevicelist"].ConnectionString;
        Smakbiodevicelist = ConfigurationManager.ConnectionStrings["Smakbiodevicelist"].ConnectionString;
        timmydevicelist = ConfigurationManager.ConnectionStrings["timmydevicelist"].ConnectionString;
        DefaultDevice = ConfigurationManager.ConnectionStrings["DefaultDevice"].ConnectionString;
        devicemodel = int.Parse(ConfigurationManager.ConnectionStrings["devicemodel"].ConnectionString);
    }

    /// <summary>
    /// The database that holds the device's status and command queue (the master database),
    /// made the current one for the FK command calls that follow.
    /// </summary>
    public static string devicestatus(string DeviceSrno)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        return Database._WF_APPLICATION;
    }
}
