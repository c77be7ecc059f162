/// <summary>
/// Holds an update notice's version code, title, link and description.
/// </summary>
public class DataOfUpdate
{
    public int versionCode;
    public string title = string.Empty;
    public string link = string.Empty;
    public string desc = string.Empty;
}
