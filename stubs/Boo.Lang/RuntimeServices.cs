// Stand-in for Boo.Lang.Runtime.RuntimeServices, the UnityScript runtime (not served by NuGet): only the
// call that src/_Scripts/WallSpawn.cs makes.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		//Numbers compare by value, whatever their boxed type; anything else as object.Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return Equals(lhs, rhs);
		}
	}
}
