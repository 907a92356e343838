// Stand-in for TextMesh Pro's TMP_Dropdown (not the real library): keeps the chosen index; a change calls onValueChanged, as in TextMesh Pro.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Dropdown : Selectable
	{
		public class DropdownEvent : UnityEvent<int>
		{
		}

		private int current;

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		public int value
		{
			get { return current; }
			set
			{
				if (current != value)
				{
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}
