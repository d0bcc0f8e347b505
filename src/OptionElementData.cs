/*
 * Two carriers of a text label and an optional tooltip for option elements: a plain class built at
 * runtime and an attribute placed on fields, both implementing IOptionElementData and defaulting
 * the tooltip to an empty string.
 */
using System;

public class OptionElementData : IOptionElementData {
    private readonly string _text;
    private readonly string _tooltip;

    public OptionElementData(string text, string tooltip = "") {
        _text = text;
        _tooltip = tooltip;
    }

    public string Text { get { return _text; } }
    public string Tooltip { get { return _tooltip; } }
}

[AttributeUsage(AttributeTargets.Field)]
public class DescriptionAttribute : Attribute, IOptionElementData {
    private readonly string _text;
    private readonly string _tooltip;

    public DescriptionAttribute(string text, string tooltip = "") {
        _text = text;
        _tooltip = tooltip;
    }

    public string Text { get { return _text; } }
    public string Tooltip { get { return _tooltip; } }
}
