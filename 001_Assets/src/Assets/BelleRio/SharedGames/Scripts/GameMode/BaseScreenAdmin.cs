/*
 * Abstract pool screen with a list; subclasses add custom list entries.
 */
using UnityEngine;
using SharedGameData;
using Facebook.MiniJSON;


[AddComponentMenu("")]
public abstract class BaseScreenAdmin : PoolScreen
{
    public QUALARAList list;

    protected abstract void AddCustomListEntries();
}
