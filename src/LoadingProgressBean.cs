/// <summary>
/// The data of LoadingProgressChanged: the content's loading progress, 0 to 1.
/// </summary>
public class LoadingProgressBean {
    public float Progress { get; set; }
}
