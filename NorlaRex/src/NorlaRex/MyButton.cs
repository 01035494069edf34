/*
 * A button that reports the four arrow keys as input keys, so they reach its key events instead of
 * moving focus.
 */
using System.Windows.Forms;

namespace NorlaRex
{
	public class MyButton : Button
	{
		protected override bool IsInputKey(Keys keyData)
		{
			bool b = true;
			switch (keyData)
			{
				case Keys.Right:
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
					b = true;
					break;
				default:
					b = base.IsInputKey(keyData);
					break;
			}

			return b;
		}

	}
}
