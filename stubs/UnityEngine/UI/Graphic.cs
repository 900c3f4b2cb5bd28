// Stand-in of Unity's UI graphics (UnityEngine.UI) for the headless build: Graphic, Text, Image, RawImage.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Nothing is drawn: a graphic keeps its colour, material and the values set on it.</summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [NonSerialized] Material m_DefaultMaterial;

        public Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value)
                    return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        /// <summary>Without an assigned material each graphic gets a blank one of its own.</summary>
        public Material material
        {
            get
            {
                if (m_Material != null)
                    return m_Material;
                if (m_DefaultMaterial == null)
                    m_DefaultMaterial = new Material();
                return m_DefaultMaterial;
            }
            set { m_Material = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>
        /// Empty in this stub, so a change of colour or text marks nothing for rebuild; in Unity it
        /// queues the graphic's mesh to be rebuilt at the next canvas update.
        /// </summary>
        public virtual void SetVerticesDirty() { }
        public virtual void SetLayoutDirty() { }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                        return;
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            // Clamped to 0..1 as in Unity, but unlike Unity no SetVerticesDirty follows a change
            // here.
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
