namespace VideoOS.Administrator.Framework.CommandLine
{
	using System;
	using System.Runtime.CompilerServices;
	using VideoOS.Administrator.PluginInterfaces;
	using System.Collections.Generic;

	/// <summary>
	/// Two cursors: GetNextCommand and RemoveArguments consume from the front, while the Peek
	/// methods walk a separate iterator without removing anything.
	/// </summary>
	internal class CommandLineArguments : ICommandArguments10
	{
		//Keep track of position in argument list
		private int ArgumentPosition = 0;
		//The arguments are kept in a LinkedList so that strings can be removed as we go
		private LinkedList<string> Arguments;
		//When we're peeking arguments, we need an iterator
		private LinkedListNode<string> ArgumentsIterator;

		public CommandLineArguments(string[] Args)
		{
			Arguments = new LinkedList<string>(Args);
			ArgumentsIterator = Arguments.First;
		}

		/// <summary>
		/// Get the next command, and remove it later
		/// </summary>
		/// <returns>The next command from the command line</returns>
		public string GetNextCommand()
		{
			if(Arguments.Count == 0)
			{
				return null;
			}
			string arg = Arguments.First.Value;
			Arguments.RemoveFirst();
			// Consuming resets the peek iterator to the new first argument.
			ArgumentsIterator = Arguments.First;

			return arg;
		}


		#region ICommandArguments Members

		/// <summary>
		/// Returns fewer than count items when the iterator runs off the end, and advances the
		/// iterator past what it returned.
		/// </summary>
		string[] ICommandArguments10.PeekArguments(int count)
		{
			List<string> ret = new List<string>(count);
			for(int i = 0; i < count; i++)
			{
				if(ArgumentsIterator == null)
				{
					break;
				}
				ret.Add(ArgumentsIterator.Value);
				ArgumentsIterator = ArgumentsIterator.Next;
			}
			return ret.ToArray();
		}

		string[] ICommandArguments10.PeekArguments()
		{
			// Counts all arguments, but starts from the current iterator, so it returns only the
			// rest after earlier peeks.
			return ((ICommandArguments10)this).PeekArguments(Arguments.Count);
		}
		string ICommandArguments10.PeekArgument()
		{
			// ArgumentPosition never changes from 0, so this check is true only when the list is
			// empty.
			if(ArgumentPosition == Arguments.Count || ArgumentsIterator == null)
			{
				return null;
			}

			string s = ArgumentsIterator.Value;
			ArgumentsIterator = ArgumentsIterator.Next;
			return s;
		}

		void ICommandArguments10.PeekReset()
		{
			ArgumentsIterator = Arguments.First;
		}
		#endregion

		/// <summary>
		/// Throws InvalidOperationException if asked to remove more arguments than remain.
		/// </summary>
		internal void RemoveArguments(int MatchedArguments)
		{
			for(int i = 0; i < MatchedArguments; i++)
			{
				Arguments.RemoveFirst();
			}
			ArgumentsIterator = Arguments.First;
		}
	}
	}
