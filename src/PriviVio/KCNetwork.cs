namespace PriviVio {
		/// Whether the network is taken to answer; KCWeb marks it offline after too many failed connections.
		public class KCNetwork {
				private static bool online=true;

				public static bool KCOnline() {
						return online;
				}

				public static void KCOffline() {
						online=false;
				}
		}
}
