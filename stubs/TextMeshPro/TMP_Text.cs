// Stand-in for TextMesh Pro (TMPro): the text components, which keep their text, alignment and colour.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text;
		[SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public TextAlignmentOptions alignment
		{
			get { return m_textAlignment; }
			set { m_textAlignment = value; }
		}

		public void SetText(string text)
		{
			this.text = text;
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	// The 3D text: in world space, not under a canvas.
	public class TextMeshPro : TMP_Text { }

	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264,
		Left = 513, Center = 514, Right = 516, Justified = 520,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032,
		BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052, BaselineJustified = 2056,
		MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100, MidlineJustified = 4104
	}
}
