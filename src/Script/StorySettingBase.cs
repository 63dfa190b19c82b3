/*
 * Data holder for one story entry, its finish callback and display options.
 */
using System;
using UnityEngine;

public class StorySettingBase
{
    public string data;
    public Action finishAction;

    public bool slowWhiteOut;
    public string eventCG = string.Empty;
}
