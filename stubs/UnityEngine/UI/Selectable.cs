// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField]
		bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[SerializeField]
		float m_MinValue;
		[SerializeField]
		float m_MaxValue = 1;
		[SerializeField]
		float m_Value;

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				m_MaxValue = value;
				this.value = m_Value;
			}
		}

		public float value
		{
			get { return m_Value; }
			set
			{
				// Unlike Unity's Slider, this stub has no onValueChanged event, so setting value
				// or maxValue only clamps the stored value and notifies nobody.
				m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Graphic placeholder;
		[SerializeField]
		string m_Text = "";
		[SerializeField]
		int m_CharacterLimit;

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit)
					value = value.Substring(0, m_CharacterLimit);
				if (m_Text == value)
					return;
				m_Text = value;
				onValueChanged.Invoke(value);
			}
		}

		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set
			{
				m_CharacterLimit = Math.Max(0, value);
				text = m_Text;
			}
		}
	}
}
