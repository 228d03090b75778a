using System.Collections.Generic;

namespace PriviVio {
		/// The debug lines that KCWeb writes when its printDebug is set.
		public class DebugStreamer {
				public static List<string> messages=new List<string>();
		}
}
