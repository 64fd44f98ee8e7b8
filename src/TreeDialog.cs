/*
 * Quest dialog base whose answers all clear the text through NullText instead of adding a quest.
 * It also has helpers to snapshot and restore the texts table.
 */
using System.Collections.Generic;
using UnityEngine;

abstract class TreeDialog : QuestDialog
{
    
    public int currentState;

    private Dictionary<TextType, string> origTexts = new Dictionary<TextType, string>();
    
    public TreeDialog() :  base() { }
    
    protected void SaveOriginalTexts()
    {
        foreach (TextType textType in texts.Keys)
        {
            origTexts[textType] = texts[textType];
        }
    }
    
    /// <summary>
    /// Only keys captured by the last SaveOriginalTexts are restored, so entries added later keep
    /// their current text.
    /// </summary>
    protected void RestoreOriginalTexts()
    {
        foreach (TextType textType in origTexts.Keys)
        {
            texts[textType] = origTexts[textType];
        }
    }

    public override void YesAction()
    {
        NullText();
    }

    public override void NoAction()
    {
        NullText();
    }

    public override void AnotherAction()
    {
        NullText();
    }

}
