/*
 * Concrete challenge type for JSON data that adds nothing to its base.
 */
using UnityEngine;

[JsonDataClass(true, true, true)]
public class Challenge : BaseChallenge
{
}
