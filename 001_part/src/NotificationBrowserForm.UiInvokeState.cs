public sealed partial class NotificationBrowserForm
{
    private sealed partial class UiInvokeState
    {
        /// <summary>
        /// Runs on the UI thread: shows the notification's HTML (Fields[0]) and from then on keeps
        /// links out of the browser; a failed reply shows its error.
        /// </summary>
        public void Apply()
        {
            if (Response.Status == ResultCode.Success)
            {
                Owner.content = Response.Fields[0];
                Owner.webBrowser.DocumentText = Owner.content;
                Owner.allowNavigation = false;
                return;
            }
            BaseForm.ShowResponseError(Response);
        }
    }
}
