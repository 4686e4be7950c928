// A stand-in for the GeneralSharing native share plug-in: nothing is shown; it keeps what it was asked to share.
using System.Collections.Generic;

public class GeneralSharing
{
    public class SharedItem
    {
        public string Title;
        public string Text;
        public string FilePath;
    }

    private static GeneralSharing instance;

    public static GeneralSharing Instance
    {
        get { return instance ?? (instance = new GeneralSharing()); }
    }

    public readonly List<SharedItem> Shared = new List<SharedItem>();

    public void OnShareTextWithImage(string title, string text, string filePath)
    {
        Shared.Add(new SharedItem { Title = title, Text = text, FilePath = filePath });
    }
}
