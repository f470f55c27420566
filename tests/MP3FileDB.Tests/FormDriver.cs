using System;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MP3FileDB.Tests
{
	/// <summary>
	/// Reaches the form's private controls and handlers, as its designer wiring and events do.
	/// </summary>
	public static class FormDriver
	{
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		public static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Any).GetValue(owner);
		}

		public static object Call(object owner, string name, params object[] args)
		{
			MethodInfo method = owner.GetType().GetMethods(Any)
				.First(m => m.Name == name && m.GetParameters().Length == args.Length);
			try
			{
				return method.Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
