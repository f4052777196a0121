/*
 * Builds the main window in code around a supplied MainView. A Tools menu and a Help menu call the
 * view's methods. The two PRIROTIA screens are added to Tools only when the licence service
 * reports IsPrirotia. An AutomaticUpdater is created here, handed to the view and pinned at the
 * top right over the menu strip. The window is sized so that the view keeps its own size below the
 * menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Submission.Resources;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.UI.Views;
using wyDay.Controls;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// The main window: the menu over <see cref="MainView"/>, docked to fill, and the automatic
    /// updater the view starts. The PRIROTIA screens are offered only to a PRIROTIA licence.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm(MainView mainView, ILicenseService licenseService)
        {
            Name = "MainForm";
            Icon = GlobalResources.GS;
            StartPosition = FormStartPosition.CenterScreen;

            var menu = new MenuStrip { Name = "menuMain" };
            var menuTools = new ToolStripMenuItem("&Tools") { Name = "menuTools" };
            // The login dialog edits the stored logins, so the view's login list is read again.
            menuTools.DropDownItems.Add(CreateMenuItem("menuPostOfficeLogin", "&Post Office Login", () =>
            {
                // The login dialog runs first, and the list is refreshed only after it returns.
                mainView.PostOfficeLoginShow();
                mainView.UpdatePoLogins();
            }));
            menuTools.DropDownItems.Add(CreateMenuItem("menuSettings", "&Settings", mainView.SettingsShow));
            // The separator and both PRIROTIA items exist only under this check, so other licences
            // never see them.
            if (licenseService.IsPrirotia)
            {
                menuTools.DropDownItems.Add(new ToolStripSeparator());
                menuTools.DropDownItems.Add(CreateMenuItem("menuFindClaimSubmission", "&Find Claim Submission", mainView.ShowFindClaimSubmission));
                menuTools.DropDownItems.Add(CreateMenuItem("menuDispensedClaimedAmountsReport", "&Dispensed vs Claimed Amounts Report", mainView.ShowDispensedClaimedAmountsReport));
            }

            var menuHelp = new ToolStripMenuItem("&Help") { Name = "menuHelp" };
            menuHelp.DropDownItems.Add(CreateMenuItem("menuUserGuide", "&User Guide", mainView.UserGuideShow));
            menu.Items.Add(menuTools);
            menu.Items.Add(menuHelp);

            var automaticUpdater = new AutomaticUpdater
            {
                Name = "automaticUpdater",
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Size = new Size(160, 20)
            };
            // The view gets the updater instance the form places on screen, so both refer to the
            // same control.
            mainView.AutomaticUpdater = automaticUpdater;
            mainView.Dock = DockStyle.Fill;

            // The height adds the menu's preferred height to the view's height. For example, a
            // 900×560 view under a 24-pixel menu gives a 900×584 client area, leaving the filled
            // view at its own size.
            ClientSize = new Size(mainView.Width, mainView.Height + menu.PreferredSize.Height);
            // The updater sits 8 pixels in from the right edge: with a 900-wide client area and a
            // 160-wide updater, x = 900 − 160 − 8 = 732, at y = 2.
            automaticUpdater.Location = new Point(ClientSize.Width - automaticUpdater.Width - 8, 2);
            Controls.Add(mainView);
            // The menu is added after the view, so it docks first and takes the top strip; the
            // fill-docked view then gets the rest.
            Controls.Add(menu);
            Controls.Add(automaticUpdater);
            // The updater sits over the menu strip, so it is raised to stay visible and clickable.
            automaticUpdater.BringToFront();
            // Registers this strip as the form's main menu.
            MainMenuStrip = menu;
        }

        /// <summary>
        /// Wraps a parameterless action as a Click handler, dropping the sender and event arguments
        /// so that view methods can be passed in directly.
        /// </summary>
        private static ToolStripMenuItem CreateMenuItem(string name, string text, Action click)
        {
            var item = new ToolStripMenuItem(text) { Name = name };
            item.Click += (sender, e) => click();
            return item;
        }
    }
}
