using ValneTia.ObjectMapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace ValneTia.ObjectMapping.ImmutableObjects
{
	/// <summary>
	///     A builder class designed for ValidatedImmutableObject's
	/// </summary>
	/// <typeparam name="T">Type of the immutable object this build builds</typeparam>
	/// <remarks>
	///     If you want to notify a UI of an error, like DataAnnotations or IDataErrorInfo do, just requery the error. Just
	///     make sure
	///     the Query Error is asynchronous, in some way and it will all be done in the background
	/// </remarks>
	public class ValidatedImmutableObjectBuilder<T> : ImmutableObjectBuilder<T>, INotifyPropertyChanged, IBuilderDataErrorInfo
		where T : class
	{
		/// <summary>
		/// Holds the message from the most recent validator run by IsValid; Error returns this
		/// field, so it stays stale until IsValid is read again.
		/// </summary>
		[IgnoreObjectPropertyMapping]
		private string lastError;

		public ValidatedImmutableObjectBuilder()
		{
			// Keys are property names and each value returns an error message, or null when that
			// property is valid.
			ValidatedProperties = new Dictionary<string, Func<string>>();
			lastError = null;
		}

		[IgnoreObjectPropertyMapping]
		protected Dictionary<string, Func<string>> ValidatedProperties { get; set; }


		/// <summary>
		///     Whether or not this object is valid. This allows for inter-property validation to allow for cases when multiple
		///     properties
		///     must all be valid at once
		/// </summary>
		/// <remarks>
		///     This property does do a full-validation on a ONE PROPERTY-only basis. Given that, it can still be slow. It should
		///     be faster than the Build process, though
		/// </remarks>
		[IgnoreObjectPropertyMapping]
		public bool IsValid
		{
			get
			{
				// Stops at the first failing validator, so Error reports only one message even
				// when several properties are invalid.
				foreach (var validator in ValidatedProperties)
				{
					lastError = validator.Value.Invoke();
					if (lastError != null)
						break;
				}

				// With no validators registered, lastError is null and the builder counts as
				// valid.
				return lastError == null;
			}
		}

		public override T Build()
		{
			// Reading IsValid first refreshes lastError, so the exception message carries the
			// current error rather than a stale one.
			if (!IsValid)
				throw new Exception("The immutable object of type '" + typeof(T).Name + "' contains a data error and cannot be built.\n\tError: " + Error);

			return base.Build();
		}

		#region IDataErrorInfo

		/// <summary>
		///     Gets the DataError for the currently set properties
		/// </summary>
		[IgnoreObjectPropertyMapping]
		public string Error
		{
			get { return lastError; }
			private set { lastError = value; }
		}

		[IgnoreObjectPropertyMapping]
		public string this[string propertyName]
		{
			get
			{
				// Throws KeyNotFoundException for a property that has no registered validator;
				// this getter also leaves lastError unchanged.
				return ValidatedProperties[propertyName].Invoke();
			}
		}

		#endregion

		#region INotifyPropertyChanged

		private PropertyChangedEventHandler _propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler newHandler;
				PropertyChangedEventHandler oldHandler = _propertyChanged;
				// Compare-and-swap loop: if another thread changed the handler between the read
				// and the swap, the loop retries with the new value so no subscription is lost.
				do
				{
					newHandler = oldHandler;
					PropertyChangedEventHandler tmpHandler = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
					oldHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, tmpHandler, newHandler);
				} while (oldHandler != newHandler);
			}
			remove
			{
				PropertyChangedEventHandler newHandler;
				PropertyChangedEventHandler oldHandler = _propertyChanged;
				do
				{
					newHandler = oldHandler;
					PropertyChangedEventHandler tmpHandler = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
					oldHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, tmpHandler, newHandler);
				} while (oldHandler != newHandler);
			}
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			VerifyPropertyName(propertyName);

			// Copies the delegate into a local so that a concurrent unsubscribe cannot null it
			// between the check and the call.
			PropertyChangedEventHandler handler = _propertyChanged;

			if (handler != null)
			{
				PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
				handler(this, e);
			}
		}

		/// <summary>
		///     Debug helper to verify binding to correctly named properties.
		/// </summary>
		[Conditional("DEBUG")]
		[DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName)
		{
			var bindingFlags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
			// Only public instance properties pass; a name such as "Item" or a non-public property
			// is reported as invalid.
			var myPropInfo = GetType().GetProperty(propertyName, bindingFlags);
			if (myPropInfo == null)
			{
				string msg = "Invalid property name: " + propertyName;
				if (ThrowOnInvalidPropertyName)
					throw new Exception(msg);
				else
					System.Diagnostics.Debug.WriteLine(msg);
			}
		}

		/// <summary>
		/// When false, an unknown property name is only written to debug output; the check runs
		/// only in DEBUG builds.
		/// </summary>
		protected bool ThrowOnInvalidPropertyName;


		#endregion
	}

    public class ImmutableObjectConverter : ReflectionConverter
    {
        public ImmutableObjectConverter()
            : base(new FieldNameMapper())
        {
            // Registering the nested-builder converter lets builder-typed members convert without
            // a per-field attribute.
            CustomTypeConverters.Add(new NestedBuilderConverter(this));
        }
    }
}
