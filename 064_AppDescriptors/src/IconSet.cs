/*
 * Holds a large and a small Bitmap for an icon as a plain settable pair implementing IIconSet.
 * Both start null.
 */
using System.Drawing;
using IXLAVO.Util;
namespace App.Schematics {
	public class IconSet : IIconSet
	{
		private System.Drawing.Bitmap large;
		private System.Drawing.Bitmap small;
		public IconSet()
		{
		}
		public System.Drawing.Bitmap Large
		{
			get
			{
				return this.large;
			}

			set
			{
				this.large = value;
			}

		}
		public System.Drawing.Bitmap Small
		{
			get
			{
				return this.small;
			}

			set
			{
				this.small = value;
			}

		}
	}
}
