// Small working replacement for the late-bound calls of the Boo and UnityScript runtimes, which the
// scripts compiled from UnityScript make; members are found by reflection, public or private.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static void SetProperty(object target, string name, object value)
		{
			target.GetType().GetField(name, Members).SetValue(target, value);
		}

		private static object GetProperty(object target, string name)
		{
			return target.GetType().GetField(name, Members).GetValue(target);
		}

		public static object GetSlice(object target, string name, object[] args)
		{
			return ((IDictionary) GetProperty(target, name))[args[0]];
		}

		public static void SetSlice(object target, string name, object[] args)
		{
			((IDictionary) GetProperty(target, name))[args[0]] = args[1];
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>
		/// Calls the method of that name that takes these arguments; an IEnumerator it returns runs
		/// as a coroutine on the target when the target is a scriptBaseType.
		/// </summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == name && m.GetParameters().Length == args.Length);
			object result = method.Invoke(target, args);
			if (result is IEnumerator routine && scriptBaseType.IsInstanceOfType(target))
			{
				((MonoBehaviour) target).StartCoroutine(routine);
			}
			return result;
		}
	}
}
