/*
 * Asset holding an editor-set list of sprites, returned without copying.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptableSpriteList : ScriptableObject
{
    [SerializeField] private List<Sprite> _spriteList;

    public List<Sprite> SpriteList => _spriteList;
}
