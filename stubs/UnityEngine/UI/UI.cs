// Stand-in for Unity's UI components (UnityEngine.UI; the engine is not rebuilt): plain state on GameObjects, nothing is drawn.
using System;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		// as the editor sets it when the component is added: the object's Image
		public Image image { get { if (targetGraphic == null) targetGraphic = GetComponent<Image>(); return targetGraphic as Image; } set { targetGraphic = value; } }
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		/// <summary>
		/// Setting isOn fires no onValueChanged here, unlike Unity's Toggle.
		/// </summary>
		public bool isOn;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
	}
}
