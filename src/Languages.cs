/// <summary>
/// Localized texts from the Localization resource.
/// </summary>
public class Languages {

    public static readonly Languages Instance = new Languages();

    private DataProvider texts = new DataProvider("Localization");

    public string GetLocalizedValue(string key) {
        return texts.GetValue(key);
    }

    /// <summary>
    /// An unknown key makes GetLocalizedValue return null, and the label's text is then set to
    /// null.
    /// </summary>
    public void SimpleLocalization(UILabel label, string key) {
        label.text = GetLocalizedValue(key);
    }
}
