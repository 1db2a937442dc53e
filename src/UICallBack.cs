/*
 * Declares a UI callback that gets a number as a string plus an action flag.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void UICallBack(string num, bool needAction);
