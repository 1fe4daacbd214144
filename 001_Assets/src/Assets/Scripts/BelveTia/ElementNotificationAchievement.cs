/*
 * Inherits all behavior from the challenge notification and declares no members of its own.
 */
using UnityEngine;

[JsonDataClass(exportFields=true, includePrivateFields=true, nonAllocating=true)]
public class ElementNotificationAchievement : ElementNotificationChallenge
{
}
