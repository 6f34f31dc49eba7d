using System.Deployment.Application;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;

public sealed partial class MainForm
{
    private sealed partial class ShowMessageContext
    {
        /// <summary>
        /// Pops up the notification in the alert window; a click on it opens the notification
        /// (alertControl1_AlertClick reads it from Tag).
        /// </summary>
        public void Run()
        {
            AlertInfo info = new AlertInfo(message.Title, message.CreatedDate.ToString());
            info.Tag = message;
            owner.alertControl1.Show(owner, info);
        }
    }

    private sealed partial class UpdateCheckContext
    {
        /// <summary>
        /// Asks whether to install the newer version and, if so, updates and restarts.
        /// </summary>
        public void PromptUpdate()
        {
            // The prompt's own text is not in the sources: it shows the version on offer.
            if (XtraMessageBox.Show(owner, availableVersion.ToString(), owner.Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            ApplicationDeployment.CurrentDeployment.Update();
            Application.Restart();
        }
    }

    private sealed partial class ListContext
    {
        /// <summary>
        /// Shows a page of notifications in the Messages submenu, one item each (unread in bold).
        /// A reply to a poll with lastNotificationId 0 replaces the list; a later one brings only new
        /// notifications, which go on top and pop up unread. The newest unread id goes to
        /// labelControl状态 (the Messages item sends it back to mark them read), and the highest id
        /// becomes lastNotificationId, the position the next poll asks from.
        /// </summary>
        public void ShowItems()
        {
            MainForm owner = context.owner;
            LinksInfo links = owner.barSubItemMessages.LinksPersistInfo;
            bool fullList = owner.lastNotificationId == 0;
            if (fullList)
            {
                foreach (LinkPersistInfo link in links)
                {
                    owner.barManager1.Items.Remove(link.Item);
                }
                links.Clear();
            }

            int lastId = owner.lastNotificationId;
            NotificationItem newestUnread = null;
            for (int i = 0; i < items.Count; i++)
            {
                NotificationItem item = items[i];
                BarButtonItem button = new BarButtonItem();
                button.Caption = item.Title;
                button.Tag = item;
                if (item.Read == 0)
                {
                    button.Appearance.Font = new Font(button.Font, FontStyle.Bold);
                    button.Appearance.Options.UseFont = true;
                }
                button.ItemClick += new ItemClickEventHandler(owner.notificationItem_ItemClick);
                owner.barManager1.Items.Add(button);
                links.Insert(i, new LinkPersistInfo(button));

                if (item.NotificationId > lastId)
                {
                    lastId = item.NotificationId;
                }
                if (item.Read == 0)
                {
                    if (newestUnread == null || item.NotificationId > newestUnread.NotificationId)
                    {
                        newestUnread = item;
                    }
                    if (!fullList)
                    {
                        owner.ShowMessageOnUi(item);
                    }
                }
            }

            if (newestUnread != null)
            {
                owner.labelControl状态.Text = newestUnread.NotificationId.ToString();
            }
            else if (fullList)
            {
                owner.labelControl状态.Text = string.Empty;
            }
            owner.lastNotificationId = lastId;
            owner.needToUpdate = false;
        }
    }
}
