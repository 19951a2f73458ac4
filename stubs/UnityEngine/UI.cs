// Stand-in for the Unity engine's UI (UnityEngine.UI, .Events, .EventSystems) and for the
// Standard Assets image effects, whose only state the scripts use is enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : MonoBehaviour
	{
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
		[NonSerialized] public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>A change of value fires onValueChanged.</summary>
	public class Slider : MonoBehaviour
	{
		[SerializeField] float current;
		/// <summary>
		/// These are plain fields in this stub, so changing them neither re-clamps the current
		/// value nor fires onValueChanged; Unity's setters for minValue and maxValue re-apply the
		/// clamp to the value.
		/// </summary>
		public float minValue = 0, maxValue = 1;
		[NonSerialized] public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get => current;
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	/// <summary>A change of isOn fires onValueChanged.</summary>
	public class Toggle : MonoBehaviour
	{
		[SerializeField] bool on;
		[NonSerialized] public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn
		{
			get => on;
			set
			{
				if (value == on) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 delta;
	}
}

namespace UnityStandardAssets.ImageEffects
{
	using UnityEngine;

	public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
	public class Bloom : MonoBehaviour { }
	public class VignetteAndChromaticAberration : MonoBehaviour { }
}
