/*
 * Every frame, in edit mode as well, the BoxCollider2D's offset and size are set to the
 * RectTransform's local rect, so the collider follows layout changes.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class ColliderFitTransform : MonoBehaviour
{
    private BoxCollider2D m_Collider2D;
     
    void Awake()
    {
        m_Collider2D = GetComponent<BoxCollider2D>();
    }
 
    void Update()
    {
        m_Collider2D.offset = (transform as RectTransform).rect.center;
        m_Collider2D.size = (transform as RectTransform).rect.size;
    }
}
