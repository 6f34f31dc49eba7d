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
    public static Image GetLogoutImage() { return Glyph(); }
    public static Image GetChangePasswordImage() { return Glyph(); }
    public static Image GetSettingsImage() { return Glyph(); }
    public static Image GetSyncTimeImage() { return Glyph(); }
    public static Image GetCacheRebuildImage() { return Glyph(); }
    public static Image GetExitImage() { return Glyph(); }
    public static Image GetRecordEditImage() { return Glyph(); }
    public static Image GetEntryImage() { return Glyph(); }
    public static Image GetBalanceImage() { return Glyph(); }
    public static Image GetListImage() { return Glyph(); }
    public static Image GetRebuildSymbolsImage() { return Glyph(); }
    public static Image GetToolsImage() { return Glyph(); }
    public static Image GetAlertsImage() { return Glyph(); }
    public static Image GetMessagesImage() { return Glyph(); }
    public static Image GetNoticeImage() { return Glyph(); }
    public static Image GetWebpageImage() { return Glyph(); }

    /// <summary>
    /// Watermark of the empty MDI area.
    /// </summary>
    public static Image GetWatermarkImage() { return Blank(640, 480); }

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
