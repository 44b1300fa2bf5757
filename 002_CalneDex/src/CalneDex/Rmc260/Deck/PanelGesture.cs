/*
 * Holds a gesture's key, control id and action name as an immutable value. It supports
 * field-by-field string equality, hashing, deconstruction and a braced text form, so gestures can
 * be compared and used as keys in hashed collections.
 */
using Resources;

namespace CalneDex.Rmc260.Deck;

/// <summary>
/// The init accessors work only in object initializers or with-expressions, which produce a new
/// copy, so an existing value never changes.
/// </summary>
public readonly struct PanelGesture : System.IEquatable<PanelGesture>
{
	private readonly string key;

	private readonly string controlId;

	private readonly string actionName;

	public PanelGesture(string Key, string ControlId, string ActionName)
	{
		key = Key;
		controlId = ControlId;
		actionName = ActionName;
	}

	public string Key
	{
		get
		{
			return key;
		}
		init
		{
			key = value;
		}
	}

	public string ControlId
	{
		get
		{
			return controlId;
		}
		init
		{
			controlId = value;
		}
	}

	public string ActionName
	{
		get
		{
			return actionName;
		}
		init
		{
			actionName = value;
		}
	}

	public override string ToString()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(StringTable.Str71());
		builder.Append(StringTable.Str72());
		if (this.AppendMembers(builder))
		{
			builder.Append(' ');
		}
		builder.Append('}');
		return builder.ToString();
	}

	/// <summary>
	/// Always returns true, so ToString always adds a space before the closing brace.
	/// </summary>
	private bool AppendMembers(System.Text.StringBuilder builder)
	{
		builder.Append(StringTable.Str73());
		builder.Append(Key);
		builder.Append(StringTable.Str74());
		builder.Append(ControlId);
		builder.Append(StringTable.Str75());
		builder.Append(ActionName);
		return true;
	}

	public static bool operator !=(PanelGesture left, PanelGesture right)
	{
		return !(left == right);
	}

	public static bool operator ==(PanelGesture left, PanelGesture right)
	{
		return left.Equals(right);
	}

	/// <summary>
	/// Combines the three string hashes with a fixed multiplier, so gestures that are equal under
	/// Equals hash alike. EqualityComparer.Default accepts null strings, as in
	/// default(PanelGesture).
	/// </summary>
	public override int GetHashCode()
	{
		return (System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(key) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(controlId)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(actionName);
	}

	/// <summary>
	/// Returns false for null and for a boxed value of any other type.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj is PanelGesture other && Equals(other);
	}

	public bool Equals(PanelGesture other)
	{
		return System.Collections.Generic.EqualityComparer<string>.Default.Equals(key, other.key) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(controlId, other.controlId) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(actionName, other.actionName);
	}

	public void Deconstruct(out string Key, out string ControlId, out string ActionName)
	{
		Key = this.Key;
		ControlId = this.ControlId;
		ActionName = this.ActionName;
	}
}
