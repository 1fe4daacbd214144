/*
 * Memberless attribute base; GlobalLocalizedString derives from it.
 */
using System;

public class GlobalManagedEntry : Attribute
{
}
