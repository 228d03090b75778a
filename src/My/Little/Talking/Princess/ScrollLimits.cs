/*
 * Component with no behaviour; its only member is an empty constructor.
 */
using UnityEngine;

namespace My.Little.Talking.Princess {
	public class ScrollLimits : MonoBehaviour {
		public ScrollLimits () {

		}
	}
}
