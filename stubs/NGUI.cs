// Stand-in for NGUI's UILabel: only the text, which the example's show prints.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
