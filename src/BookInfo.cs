/// <summary>
/// What the Book scene is told when it opens.
/// </summary>
public class BookInfo {

    public static readonly BookInfo Instance = new BookInfo();

    public bool LoadFromMap { get; set; }
}
