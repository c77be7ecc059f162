/*
 * A List of object that adds no members of its own.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts
{
	public class AEArrayList:List<System.Object>
	{}
}
