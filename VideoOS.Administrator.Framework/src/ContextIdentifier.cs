using System;
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;


namespace VideoOS.Administrator.Framework
{
	public class ContextIdentifier : IContextIdentifier
	{
		private Dictionary<string, string> Values_;

		public ContextIdentifier()
		{
			Values_ = new Dictionary<string, string>();
		}

		public ContextIdentifier(IContextIdentifier Original)
		{
			// The values are copied, so changes here never reach the original. A context without a
			// Type (e.g. made with the default constructor) is copied without one.
			Values_ = new Dictionary<string, string>(Original.Values);
			if (Original.Values.ContainsKey("Type"))
				this.Type = Original.Type;
		}

		public string this[string index]
		{
			get
			{
				// The getter throws KeyNotFoundException for a missing key, Type included; the
				// setter adds or overwrites.
				return Values_[index];
			}
			set
			{
				Values_[index] = value;
			}
		}

		public string Type
		{
			get { return Values_["Type"]; }
			set { Values_["Type"] = value; }
		}

		public IDictionary<string, string> Values
		{
			get { return Values_; }
		}
	}
}
