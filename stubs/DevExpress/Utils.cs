// Stand-in for DevExpress.Utils (DevExpress WinForms is not served): the enums, appearance and format
// objects, key shortcut, tooltip, image collection and behavior manager that the designers of Galvelin.Connectivity.UI.Forms and Galvelin.Submission
// set. Written from those callers. Appearance, format and tooltip values are stored; the editors in
// XtraEditors apply the few that show (font, fore color, display format); the rest is ignored.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }

    public class SuperToolTip
    {
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    public class AppearanceObject
    {
        private Font font;
        private Color foreColor;

        /// <summary>Raised when a value an editor shows (font, fore color) changes.</summary>
        internal event EventHandler Changed;

        public Font Font
        {
            get => font;
            set { font = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Color ForeColor
        {
            get => foreColor;
            set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;
        public FormatType FormatType { get; set; }
    }

    /// <summary>The images of an ImageCollection, by index, with the key names the designer gives them.</summary>
    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<int, string> keyNames = new Dictionary<int, string>();

        public void SetKeyName(int index, string name)
        {
            keyNames[index] = name;
        }
    }

    /// <summary>The serialized form of an ImageCollection's images, as a resource holds it.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(Image[] images)
        {
            Images = images ?? new Image[0];
        }

        public Image[] Images { get; }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container) : this()
        {
            container?.Add(this);
        }

        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        public ImageCollectionStreamer ImageStream
        {
            get => new ImageCollectionStreamer(Images.ToArray());
            set
            {
                Images.Clear();
                if (value != null)
                {
                    Images.AddRange(value.Images);
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Plain stand-in: the designer attaches no behaviors, so it holds nothing.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager()
        {
        }

        public BehaviorManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
