// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static readonly Material defaultMaterial = new Material((Shader)null) { name = "Default UI Material" };
		protected static Texture2D s_WhiteTexture = Texture2D.whiteTexture;
		[SerializeField]
		Color m_Color = Color.white;
		[SerializeField]
		Material m_Material;
		public bool raycastTarget = true;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set { m_Material = value; }
		}

		public virtual Texture mainTexture { get { return s_WhiteTexture; } }
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

		protected virtual void OnPopulateMesh(Mesh m)
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable = true;
	}

	public class Text : MaskableGraphic
	{
		[SerializeField]
		string m_Text = "";
		public TextAnchor alignment;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Image : MaskableGraphic
	{
		[SerializeField]
		Sprite m_Sprite;
		[SerializeField]
		float m_FillAmount = 1;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		/// <summary>
		/// Copies the sprite's pixel size as it is; Unity also divides it by the sprite's pixels
		/// per unit relative to the canvas and first sets anchorMax to anchorMin.
		/// </summary>
		public void SetNativeSize()
		{
			if (m_Sprite != null)
				rectTransform.sizeDelta = m_Sprite.rect.size;
		}
	}
}
