using System.Drawing;

/// <summary>
/// Images of the menus, tool bars and buttons. The art is not part of the sources: every getter
/// returns a blank (transparent) placeholder bitmap of the size its place uses.
/// </summary>
public static class ImageResources
{
    private static Image Blank(int width, int height)
    {
        return new Bitmap(width, height);
    }

    private static Image Glyph()
    {
        return Blank(16, 16);
    }

    // Menu and tool bar glyphs of MainForm.
    public static Image aru() { return Glyph(); }
    public static Image aqz() { return Glyph(); }
    public static Image asq() { return Glyph(); }
    public static Image asu() { return Glyph(); }
    public static Image arv() { return Glyph(); }
    public static Image arl() { return Glyph(); }
    public static Image axz() { return Glyph(); }
    public static Image asi() { return Glyph(); }
    public static Image asf() { return Glyph(); }
    public static Image ash() { return Glyph(); }
    public static Image arg() { return Glyph(); }
    public static Image ard() { return Glyph(); }
    public static Image arw() { return Glyph(); }
    public static Image ase() { return Glyph(); }
    public static Image arb() { return Glyph(); }
    public static Image ars() { return Glyph(); }

    /// <summary>
    /// Watermark of the empty MDI area.
    /// </summary>
    public static Image ari() { return Blank(640, 480); }

    // Button images.
    public static Image GetRefreshImage() { return Glyph(); }
    public static Image GetFolderImage() { return Glyph(); }
    public static Image GetReportImage() { return Glyph(); }
    public static Image GetSetupImage() { return Glyph(); }
    public static Image GetLastPageImage() { return Glyph(); }
    public static Image GetNextPageImage() { return Glyph(); }
    public static Image GetPreviousPageImage() { return Glyph(); }
    public static Image GetFirstPageImage() { return Glyph(); }
    public static Image GetExportImage() { return Glyph(); }
    public static Image ConfirmImage() { return Glyph(); }
    public static Image ViewImage() { return Glyph(); }
    public static Image OpenImage() { return Glyph(); }

    /// <summary>
    /// Banner at the top of the settings window.
    /// </summary>
    public static Image GetSettingsBanner() { return Blank(480, 60); }
}
