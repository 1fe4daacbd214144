/*
 * Pool screen that adds no behaviour beyond its PoolScreen base.
 */
using UnityEngine;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenChatModeration : PoolScreen
{

}
