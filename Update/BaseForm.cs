/*
 * Subclass of the borderless BasicAlForm that, after the base load logic has run, passes itself
 * and its runtime type to LanguageManager so the current language is applied to the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Update.Properties;

namespace Update
{
    /// <summary>
    /// 自定义窗口
    /// </summary>
    public class BaseForm : BasicAlForm
    {
        private System.ComponentModel.IContainer components;

        public BaseForm()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(293, 144);
            this.IsResize = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // GetType() yields the most derived form type, so a subclass gets its own type passed
            // in rather than BaseForm.
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage,this,this.GetType());
        }
    }
}
