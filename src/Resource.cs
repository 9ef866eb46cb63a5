/*
 * Loads five embedded PNGs, resolved under this class's namespace plus Resources., once when the
 * class is first used.
 */
using System.Drawing;

namespace Plugin.Growl
{
	class Resource
	{
		public static Bitmap enable = Load("enable");
		public static Bitmap disable = Load("disable");
		public static Bitmap start = Load("start");
		public static Bitmap stop = Load("stop");
		public static Bitmap save = Load("save");

		static Bitmap Load(string name)
		{
			return new Bitmap(typeof(Resource), "Resources." + name + ".png");
		}
	}
}
