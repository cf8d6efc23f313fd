/*
 * Serializable holder for one star icon's sprite, fade tween and scale tween.
 */
using System;
using UnityEngine;

[Serializable]
public class StarDataContainer
{
    public UISprite Sprite;
    public TweenAlpha AlphaTween;
    public TweenScale ScaleTween;
}
