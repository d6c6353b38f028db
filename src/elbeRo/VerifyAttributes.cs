using System;
using System.Collections.Generic;
using UnityEngine;


namespace elbeRo
{

	/// <summary>
	/// Attribute for serializable class types which provide
	/// their own custom verification.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CustomAssetVerifierAttribute : Attribute
	{
		public CustomAssetVerifierAttribute()
		{
		}	
	}
	
	
	/// <summary>
	/// Tests if a collection field contains only
	/// non-null entries.
	/// </summary>
	public class VerifyContiguousAttribute : VerifyFieldAttribute
	{
		public VerifyContiguousAttribute()
		{
		}
				
		/// <summary>
		/// Stops at the first null element and reports a single error; a destroyed Unity object
		/// counts as null.
		/// </summary>
		public override bool Verify (object collection, ICollection<VerificationMessage> messages)
		{
			System.Collections.IEnumerable enumerable = collection as System.Collections.IEnumerable;
			if(enumerable != null)
			{
				foreach(var element in enumerable)
				{
					var unityObject = element as UnityEngine.Object;
					// The cast to object tests the real reference, while the bool test of the
					// Unity object catches a destroyed but non-null one.
					if(((object)unityObject != null && !unityObject) || element == null)
					{
						messages.Add(
								new VerificationMessage("The list can not contain null elements.",
							                            VerificationMessage.MessageSeverity.Error));
						
						return false;
					}
				}
			}
			else
			{
				// A null field also lands here, as it is not enumerable, and is reported as an
				// internal misuse rather than a data error.
				messages.Add(
					new VerificationMessage("VerifyContiguousAttribute can only be applied to enumerable types.",
					                        VerificationMessage.MessageSeverity.Internal));
				return false;
			}
			
			return true;
		}
	}
	
	
	/// <summary>
	/// An abstract base class for serializable class
	/// member verification
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public abstract class VerifyFieldAttribute : Attribute
	{
		protected VerifyFieldAttribute()
		{
		}
		
		/// <summary>
		/// Returns true when the value passes; failures add at least one message to the collection.
		/// </summary>
		public abstract bool Verify(object value, ICollection<VerificationMessage> messages);
	}
	
	
	/// <summary>
	/// Tests if a string exists as a valid localization key,
	/// emitting a <see cref="VerificationMessage"/> if this is
	/// not the case.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyLocalizationAvailableAttribute : VerifyFieldAttribute
	{		
		public VerifyLocalizationAvailableAttribute()
		{
		}

		/// <summary>
		/// A null value and a non-string value fail before the localizer is touched.
		/// </summary>
		public override bool Verify (object value, ICollection<VerificationMessage> messages)
		{
			if(value == null)
			{
				messages.Add(
					new VerificationMessage("The field can not be null.", VerificationMessage.MessageSeverity.Error));
				return false;
			}
			
			string stringValue = value as string;
			if(stringValue == null)
			{
				messages.Add(
					new VerificationMessage("The field is not a string.", VerificationMessage.MessageSeverity.Internal));
				return false;
			}
			
			if( Localizer.Instance == null )
			{
				messages.Add(
					new VerificationMessage("The Localizer system is not initialized.",
					                        VerificationMessage.MessageSeverity.Internal));
				return false;
			}
			
			// Loads localization data on demand, so verification can run before the game has
			// initialized it.
			if( Localizer.Instance != null && !Localizer.Instance.IsDataInitialized )
			{
				Localizer.Instance.InitializeData();
			}
			
			bool keyExists = Localizer.Contains(stringValue, null);
			if( !keyExists )
			{
				// Long keys are cut to 40 characters plus an ellipsis to keep the message
				// readable.
				if( stringValue.Length > 40 )
				{
					stringValue = stringValue.Substring(0, 40) + "...";
				}

				messages.Add(
					new VerificationMessage(
						string.Format("The localization key '{0}' does not exist.", stringValue),
						VerificationMessage.MessageSeverity.Warning));
			}
			
			return keyExists;
		}
	}


	/// <summary>
	/// Tests if a string or enumerable field has a length of at least 1.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyNotEmptyAttribute : VerifyFieldAttribute
	{
		public VerifyNotEmptyAttribute()
		{
		}
		
		/// <summary>
		/// Passes when the value has content; a null value skips the type checks and fails as
		/// empty.
		/// </summary>
		public override bool Verify (object value, ICollection<VerificationMessage> messages)
		{
			bool notEmpty = false;
			if(value is string)
			{
				notEmpty = ((string)value).Length > 0;
			}
			else if(value is System.Collections.ICollection)
			{
				notEmpty = ((System.Collections.ICollection)value).Count > 0;
			}
			else if(value != null)
			{
				messages.Add(new VerificationMessage("VerifyNotEmptyAttribute can only be applied to strings or collection types.",
				                                     VerificationMessage.MessageSeverity.Internal));
				return false;
			}
			
			if( !notEmpty )
			{
				messages.Add(
					new VerificationMessage("The field value can not be empty.", VerificationMessage.MessageSeverity.Error));
			}
			
			return notEmpty;
		}
	}
	
	
	/// <summary>
	/// Tests if the field value is not <c>null</c>
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyNotNullAttribute : VerifyFieldAttribute
	{
		public VerifyNotNullAttribute()
		{
		}

		public override bool Verify (object value, ICollection<VerificationMessage> messages)
		{
			bool notNull = false;
			if(value is UnityEngine.Object)
			{
				notNull = (UnityEngine.Object)value;
			}
			else
			{
				notNull = (value != null);
			}
			
			if(!notNull)
			{
				messages.Add(
					new VerificationMessage("The field value can not be null.", VerificationMessage.MessageSeverity.Error));
			}
			
			return notNull;
		}
	}
	
	
	/// <summary>
	/// Tests if a string field is not <c>null</c> or empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VerifyNotNullOrEmpty : VerifyFieldAttribute
	{
		public VerifyNotNullOrEmpty()
		{
		}
		
		public override bool Verify (object value, ICollection<VerificationMessage> messages)
		{
			// Non-string values pass whenever they are not null.
			bool valid = false;
			if(value is string)
			{
				valid = !string.IsNullOrEmpty((string)value);
			}
			else
			{
				valid = (value != null);
			}
			
			if(!valid)
			{
				messages.Add(
					new VerificationMessage("The field string value can not be null or empty.", VerificationMessage.MessageSeverity.Error));
			}
			
			return valid;
		}
	}

}
