/*
 * Single settings window with a column of labels on the left. Each label carries in its Tag the
 * action that shows its page in the container on the right. GetInstance hands out one shared form
 * and creates a new one when none exists or the last was disposed. Clicking a label, or calling
 * ChangePanel with a page type, resets the other labels' style, marks that label active and runs
 * its action with the label text as the page title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Labels;
using AlvaLix.Common.Pages;
using AlvaLix.Common.Setup.Phone;
using AlvaLix.Common.Setup.Self;
using AlvaLix.Common.Setup.Sys;
using AlvaLix.Skin;

namespace AlvaLix.Common.Setup
{
    /// <summary>
    /// 设置窗口：左侧选择页面（个人资料、头像、基本设置、网络设置、通话设置），“确定/应用”保存打开过的所有页面
    /// </summary>
    public class SetupForm : NormalFormBase
    {
        public enum SetupFormType
        {
            SYS,
            SELF,
            PHONE
        }

        private static SetupForm instance;

        public static SetupForm GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new SetupForm();
            }
            return instance;
        }

        private readonly PageManagerContainer container = new PageManagerContainer();
        private readonly List<LabelExt> labels = new List<LabelExt>();
        private readonly Dictionary<SetupFormType, LabelExt> typeLabels = new Dictionary<SetupFormType, LabelExt>();

        private SetupForm()
        {
            Text = "设置";
            ClientSize = new Size(560, 430);
            IsResize = false;
            FormSystemBtnSet = FormSystemBtn.Close;
            StartPosition = FormStartPosition.CenterScreen;
            container.SetBounds(138, 35, 414, 388);
            Controls.Add(container);
            // Only three labels go into typeLabels, one for each SetupFormType value, and these
            // are what ChangePanel looks up. The photo and network pages are reached only by
            // clicking.
            typeLabels[SetupFormType.SELF] = AddLabel("个人资料", title => container.ShowPanel<MyselfInfoControl, string>(title));
            AddLabel("头像", title => container.ShowPanel<MyselfPhotoControl, string>(title));
            typeLabels[SetupFormType.SYS] = AddLabel("基本设置", title => container.ShowPanel<SysSettingControl, string>(title));
            AddLabel("网络设置", title => container.ShowPanel<SysProxyControl, string>(title));
            typeLabels[SetupFormType.PHONE] = AddLabel("通话设置", title => container.ShowPanel<PhoneSettingControl, string>(title));
        }

        private LabelExt AddLabel(string text, Action<string> showPage)
        {
            LabelExt label = new LabelExt();
            label.Text = text;
            label.Tag = showPage;
            label.TextAlign = ContentAlignment.MiddleLeft;
            // Labels stack 32 px apart in insertion order, so the five labels sit at y 45, 77,
            // 109, 141 and 173.
            label.SetBounds(16, 45 + labels.Count * 32, 110, 24);
            label.Click += delegate { ShowPage(label); };
            labels.Add(label);
            Controls.Add(label);
            return label;
        }

        private void ShowPage(LabelExt label)
        {
            labels.ForEach(l => { if (l != label) l.RestoreDefalutStyle(); });
            label.SetActived();
            ((Action<string>)label.Tag)(label.Text);
        }

        /// <summary>
        /// 显示指定类型的第一个页面
        /// </summary>
        public void ChangePanel(SetupFormType type)
        {
            ShowPage(typeLabels[type]);
        }
    }
}
