/*
 * A Text whose setter and Awake pass non-empty strings through Localization.instance.GetText.
 * Assigned values and the serialized text act as keys, and the translated result is what gets
 * stored and returned by the getter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : Text
{
    public override string text
    {
        get { return m_Text; }
        set
        {
            // Null or empty clears the text. If it is already empty, it returns before marking
            // anything dirty, so repeated clears cost no redraw.
            if (String.IsNullOrEmpty(value))
            {
                if (String.IsNullOrEmpty(m_Text))
                    return;
                m_Text = "";
                SetVerticesDirty();
            }
            else
            {
                // Without a Localization instance, the raw value is stored unchanged.
                string text = Localization.instance != null ? Localization.instance.GetText(value) : value;
                // A rebuild is requested only when the translated string differs from the current
                // one.
                if (m_Text != text)
                {
                    m_Text = text;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (Application.isPlaying && Localization.instance != null)
        {
            // The serialized text is translated once at startup; empty text is left as is.
            if (!string.IsNullOrEmpty(m_Text))
            {
                string text = Localization.instance.GetText(m_Text);
                if (m_Text != text)
                {
                    m_Text = text;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

    }
}
