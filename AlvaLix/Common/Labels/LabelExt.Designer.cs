namespace AlvaLix.Common.Labels {
    public class LabelExt : System.Windows.Forms.Label {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (SELECT_LINE_BG != null) {
                SELECT_LINE_BG.Dispose();
            }
            if (SELECT_BG != null) {
                SELECT_BG.Dispose();
            }
            if (UNSELECT_BG != null) {
                UNSELECT_BG.Dispose();
            }
            if (UNSELECT_LINE_BG != null) {
                UNSELECT_LINE_BG.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            //
            // LabelExt
            //
            this.Name = "LabelExt";
            this.Size = new System.Drawing.Size(110, 35);
            this.ResumeLayout(false);

        }
        #endregion

        //系统默认样式不可改变
        private readonly System.Drawing.Image SELECT_LINE_BG =
            Resource.Properties.Resources.setup_line_select;
        private readonly System.Drawing.Image UNSELECT_LINE_BG =
            Resource.Properties.Resources.setup_line_unselect;
        private readonly System.Drawing.Image SELECT_BG =
            Resource.Properties.Resources.setup_select;
        private readonly System.Drawing.Image UNSELECT_BG =
            Resource.Properties.Resources.setup_unselect;
        #region 全局变量定义
        private System.Drawing.Color unactivedBackColor
                    = System.Drawing.SystemColors.Window;
        private System.Drawing.Color activedBackColor
                    = System.Drawing.Color.DarkSeaGreen;
        private System.Drawing.Color hoverForeColor
                    = System.Drawing.Color.RoyalBlue;
        private System.Drawing.Color hoverBackColor
                    = System.Drawing.SystemColors.Window;
        private System.Drawing.Color activedForeColor
                    = System.Drawing.SystemColors.ControlText;
        private System.Drawing.Color normalForeColor
                    = System.Drawing.SystemColors.ControlText;
        #endregion
        #region Public Property
        [System.ComponentModel.Category("外观")]
        [System.ComponentModel.Description("标签未选中时背景色")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.SystemColors), "Window")]
        public System.Drawing.Color UnactivedBackColor {
            get { return this.unactivedBackColor; }
            set {
                if (this.unactivedBackColor != value) {
                    this.unactivedBackColor = value;
                    base.BackColor = this.unactivedBackColor;
                    base.Invalidate();
                }
            }
        }
        [System.ComponentModel.Category("外观")]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "DarkSeaGreen")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("标签选中时背景色")]
        public System.Drawing.Color ActivedBackColor {
            get { return this.activedBackColor; }
            set {
                this.activedBackColor = value;
            }
        }
        [System.ComponentModel.Category("外观")]
        [System.ComponentModel.Description("鼠标经过标签时字体颜色")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "RoyalBlue")]
        public System.Drawing.Color HoverForeColor {
            get { return this.hoverForeColor; }
            set { this.hoverForeColor = value; }
        }
        [System.ComponentModel.Category("外观")]
        [System.ComponentModel.Description("鼠标经过标签时背景颜色")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.SystemColors), "Window")]
        public System.Drawing.Color HoverBackColor {
            get { return this.hoverBackColor; }
            set { this.hoverBackColor = value; }
        }
        [System.ComponentModel.Category("外观")]
        [System.ComponentModel.Description("标签选中时字体颜色")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.SystemColors), "ControlText")]
        public System.Drawing.Color ActivedForeColor {
            get { return this.activedForeColor; }
            set { this.activedForeColor = value; }
        }
        [System.ComponentModel.Category("外观")]
        [System.ComponentModel.Description("标签正常字体颜色")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.SystemColors), "ControlText")]
        public System.Drawing.Color NormalForeColor {
            get { return this.normalForeColor; }
            set {
                if (this.normalForeColor != value) {
                    this.normalForeColor = value;
                    base.ForeColor = this.normalForeColor;
                    base.Invalidate();
                }
            }
        }

        #endregion


        public LabelExt()
            : base() {
            this.InitializeComponent();
            this.RestoreDefalutStyle();
        }
        private bool select;
        private bool haveLine;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("标签是否存在上下两条线")]
        public bool HaveLine {
            get { return this.haveLine; }
            set {
                if (this.haveLine != value) {
                    this.haveLine = value;
                    this.RestoreDefalutStyle();
                }
            }
        }
        /// <summary>
        /// 恢复默认外观样式
        /// </summary>
        public void RestoreDefalutStyle() {
            this.select = false;
            base.BackgroundImage = null;
            base.ForeColor = this.normalForeColor;
        }
        /// <summary>
        /// 设置标签选择
        /// </summary>
        public void SetActived() {
            this.select = true;
            this.SetBackImg(true);
            base.ForeColor = this.activedForeColor;
        }
        protected override void OnClick(System.EventArgs e) {
            base.OnClick(e);
            this.select = true;
            this.SetBackImg(true);
            base.ForeColor = this.activedForeColor;

        }
        /// <summary>
        /// 鼠标移动到标签时触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(System.EventArgs e) {
            base.OnMouseEnter(e);
            //选中状态
            if (this.select) {
                return;
            }
            if (this.haveLine) {
                base.BackgroundImage = this.UNSELECT_LINE_BG;
            } else {
                base.BackgroundImage = this.UNSELECT_BG;
            }
            if (base.BackColor == this.activedBackColor) {
                return;
            }
            base.ForeColor = this.hoverForeColor;
        }
        /// <summary>
        /// 鼠标离开时触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(System.EventArgs e) {
            base.OnMouseLeave(e);
            //选中状态
            if (this.select) {
                return;
            }
            base.BackgroundImage = null;
            if (base.BackColor == this.activedBackColor) {
                return;
            }
            //设置文本颜色为失效颜色
            base.ForeColor = this.normalForeColor;
        }

        //默认标签样式
        private void SetBackImg(bool selected) {
            if (selected) {
                if (this.haveLine) {
                    base.BackgroundImage = this.SELECT_LINE_BG;
                } else {
                    base.BackgroundImage = this.SELECT_BG;
                }
            } else {
                if (haveLine) {
                    base.BackgroundImage = this.UNSELECT_LINE_BG;
                } else {
                    base.BackgroundImage = this.UNSELECT_BG;
                }
            }
        }
    }
}
