// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem: the settings object behind an
// editor's Properties. The editor that owns it listens to Changed and applies the settings.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        // The editor whose Properties this is (null for a standalone item).
        internal BaseEdit OwnerEdit { get; set; }

        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        protected void Set<T>(ref T field, T value) { field = value; OnChanged(); }

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public AppearanceObject Appearance { get; private set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { Set(ref readOnly, value); }
        }

        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
    }
}
