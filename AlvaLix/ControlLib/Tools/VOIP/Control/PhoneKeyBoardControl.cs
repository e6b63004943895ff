/*
 * Turns clicks on the keypad's twelve buttons and physical keystrokes into one stream of dial
 * characters. Mouse clicks and keys passed to ReceiveKeyBoardInput both end in btn_numClick, which
 * raises KeyBoardEvent with the pressed button's Tag string: "0"–"9", "*" or "#".
 */
using AlvaLix.Util;
using AlvaLix.WinFormControl;
using System;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
	public partial class PhoneKeyBoardControl : UserControl
	{
		/// <summary>
		/// 拨号盘按键自定义事件
		/// </summary>
		public event KeyBoardEventHandler KeyBoardEvent;
		public PhoneKeyBoardControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 接收键盘的输入
		/// </summary>
		/// <param name="keyEvent"></param>
		public void ReceiveKeyBoardInput( KeyEventArgs keyEvent )
		{
			Keys key = keyEvent.KeyCode;
			switch ( key )
			{
				case Keys.D0: 
					ClickButton( btn_num0 );
					break;
				case Keys.D1: 
					ClickButton( btn_num1 );
					break;
				case Keys.D2:
                    ClickButton(btn_num2);
					break;
				// The check skips only when Modifiers is exactly Alt, so Shift+3 still dials 3;
				// Alt+3 is turned into "#" further down.
				case Keys.D3:
					//IncludeAlt 过滤alt＋3得"#"的情况
					if ( keyEvent.Modifiers.CompareTo( Keys.Alt ) != 0 )
						ClickButton( btn_num3 );
					break;
				case Keys.D4:
					ClickButton( btn_num4 );
					break;
				case Keys.D5:
					ClickButton( btn_num5 );
					break;
				case Keys.D6: 
					ClickButton( btn_num6 );
					break;
				case Keys.D7: 
					ClickButton( btn_num7 );
					break;
				case Keys.D8: 
					//IncludeAlt 过滤alt＋8得"*"的情况
					if ( keyEvent.Modifiers.CompareTo( Keys.Alt ) != 0 )
                        ClickButton(btn_num8);
					break;
				case Keys.D9: 
					ClickButton( btn_num9 );
                    break;
			}
            // Numeric keypad keys count only while Num Lock is reported on. Otherwise they match
            // nothing and are simply marked handled at the end.
            if (CommonUtil.NumLockStatus)
			{
				switch ( keyEvent.KeyCode )
				{
					case Keys.NumPad0: 
						ClickButton( btn_num0 );
						break;
					case Keys.NumPad1: 
						ClickButton( btn_num1 );
						break;
					case Keys.NumPad2: 
						ClickButton( btn_num2 );
						break;
					case Keys.NumPad3: 
						ClickButton( btn_num3 );
						break;
					case Keys.NumPad4: 
						ClickButton( btn_num4 );
						break;
					case Keys.NumPad5: 
						ClickButton( btn_num5 );
						break;
					case Keys.NumPad6: 
						ClickButton( btn_num6 );
						break;
					case Keys.NumPad7: 
						ClickButton( btn_num7 );
						break;
					case Keys.NumPad8: 
						ClickButton( btn_num8 );
						break;
					case Keys.NumPad9: 
						ClickButton( btn_num9 );
						break;
				}
			}
			//IncludeAlt
			if ( keyEvent.Modifiers.CompareTo( Keys.Alt ) == 0 && keyEvent.KeyCode == Keys.D3 )
			{
				// Alt+3 clicks btn_num11, whose Tag is "#".
				ClickButton( btn_num11 );
			}
			//IncludeAlt
			if ( keyEvent.Modifiers.CompareTo( Keys.Alt ) == 0 && keyEvent.KeyCode == Keys.D8 )
			{
				// Alt+8 clicks btn_num10, whose Tag is "*".
				ClickButton( btn_num10 );
			}
			//delete/backspace/left/up/right/down 方向箭头等键
			if ( keyEvent.KeyCode == Keys.Left || keyEvent.KeyCode == Keys.Right ||
				keyEvent.KeyCode == Keys.Up || keyEvent.KeyCode == Keys.Down ||
				keyEvent.KeyCode == Keys.Back || keyEvent.KeyCode == Keys.Delete )
			{
				// Arrow, Backspace and Delete keys stay unhandled so the host can still move or
				// erase in its own input. Every other key, including unmapped letters, is marked
				// handled below.
				keyEvent.Handled = false;
				return;
			}
			keyEvent.Handled = true;
		}

		/// <summary>
		/// 按钮点击事件
		/// </summary>
		/// <param name="but"></param>
		private void ClickButton( ButtonExt but )
		{
			// Passing the button as sender with null EventArgs sends keystrokes through the same
			// handler that mouse clicks use.
			this.btn_numClick(but,null);
		}

		/// <summary>
		/// 拨号盘按键事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btn_numClick( object sender, EventArgs e )
		{
			ButtonExt but = sender as ButtonExt;
			// Subscribers receive the Tag string, not the button name; for example, btn_num10
			// sends "*".
			KeyBoardEvent.Invoke( but.Tag.ToString() );
		}
	}
}
