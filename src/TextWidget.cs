using ArgoFramework;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using UnityEngine;

[DisallowMultipleComponent, SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class TextWidget : MonoBehaviour
{
    /// <summary>
    /// #INSPECTOR.
    /// </summary>
    public UILabel Text; // via inspector

    public ArgoSprite Background;

    public bool IsActive;

    private List<LogMessage> _Messages = new List<LogMessage>();

    private int MessageStage;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetActive(bool isActive)
    {
        IsActive = isActive;
        Background.gameObject.SetActive(isActive);
        Text.gameObject.SetActive(isActive);
    }

    public void UpdateText(List<LogMessage> messages)
    {
        Text.text = string.Empty;

        _Messages.Clear();

        // Starts the view 15 messages before the end; with fewer than 15 messages this is negative
        // until NextText clamps it.
        MessageStage = messages.Count - 15;

        for (int i = 0; i < messages.Count; i++)
        {
            _Messages.Add(messages[i]);
        }
    }

    public void NextText(int offset)
    {
        Text.text = string.Empty;

        // Offset may be negative to scroll back; its size sets how many lines are shown.
        MessageStage += offset;

        if (MessageStage <= 0)
        {
            MessageStage = 0;
        }

        if (MessageStage >= _Messages.Count)
        {
            MessageStage = _Messages.Count - 1;
        }

        int from = MessageStage;
        int to = from + Mathf.Abs(offset);

        if (from < 0)
        {
            from = 0;
        }

        if (to >= _Messages.Count)
        {
            to = _Messages.Count - 1;
        }

        // At the end of the list the window is moved back so the last lines still show, e.g. 20
        // messages and offset 5 show lines 14 to 19.
        if (from == to)
        {
            from -= Mathf.Abs(offset);
        }

        if (from < 0)
        {
            from = 0;
        }

        for (int i = from; i <= to; i++)
        {
            Text.text += _Messages[i].Text + "\n";
        }
    }
}
