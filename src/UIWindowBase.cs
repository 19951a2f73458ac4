/*
 * Makes a UI window draggable: every drag event moves its RectTransform by the pointer delta of
 * that event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIWindowBase : MonoBehaviour,IDragHandler {

    RectTransform m_transform;

	// Use this for initialization
	void Start () {
        m_transform = GetComponent<RectTransform>();
	
	}

    public void OnDrag(PointerEventData eventData)
    {
        m_transform.position += new Vector3(eventData.delta.x, eventData.delta.y);
    
    }
}
