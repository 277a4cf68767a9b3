/*
 * Builds a Dialog whose constructors lay out the form and can fill in the title and body text from
 * text asset IDs.
 */
#pragma warning disable 1591

using System.Text;
using System.Windows.Forms;

namespace Zentevik.velbeLio.DirectControlUI
{
    public partial class SmallDialog : Dialog
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SmallDialog()
        {
            // Creates dialogText, which the other constructor writes to.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with dialog text.
        /// </summary>
        public SmallDialog(TextAssets.ID titleTextID,
            TextAssets.ID dialogTextID)
            : this()
        {
            TitleTextID = titleTextID;
            // Runs after this(), so dialogText already exists.
            dialogText.Text = TextAssets.GetString(dialogTextID);
        }
    }
}

#pragma warning restore 1591
