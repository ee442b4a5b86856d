/*
 * Supplies three DataGridView cell styles: red text for errors, grey regular Tahoma 8 for
 * read-only cells and italic Tahoma 8 for installed items.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Setup
{
	/// <summary>
	/// Each getter builds a new style, so changing one cell's style never affects another cell.
	/// </summary>
	internal class CellStyles
	{
		public static DataGridViewCellStyle ErrorStyle
		{
			get
			{
				// SelectionForeColor matches ForeColor, so the red text stays red when the row is
				// selected.
				return new DataGridViewCellStyle
						   {
							   ForeColor = Color.Red,
							   SelectionForeColor = Color.Red,
							   Alignment = DataGridViewContentAlignment.MiddleLeft,
							   WrapMode = DataGridViewTriState.False
						   };
			}
		}

		public static DataGridViewCellStyle ReadOnlyStyle
		{
			get
			{
				return new DataGridViewCellStyle
						   {
							   ForeColor = Color.Gray,
							   SelectionForeColor = Color.Gray,
							   Alignment = DataGridViewContentAlignment.MiddleLeft,
							   WrapMode = DataGridViewTriState.False,
							   Font = new Font(new FontFamily("Tahoma"), 8, FontStyle.Regular)
						   };
			}
		}

		public static DataGridViewCellStyle InstalledStyle
		{
			get
			{
				// Only the font is set; colours and alignment come from the grid's inherited
				// styles.
				return new DataGridViewCellStyle
				{
					Font = new Font(new FontFamily("Tahoma"), 8, FontStyle.Italic)
				};
			}
		}
	}
}
