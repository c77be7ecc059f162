/*
 * A Dictionary keyed and valued by object, adding no members of its own.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class AEHashtable:Dictionary<Object,Object>
	{}
}
