/*
 * Turns a raw panel frame into a PanelGesture by matching its length and fixed bytes, or returns
 * null when nothing matches. Six-byte frames with 5 first and 197 third give one fixed gesture.
 * Four-byte frames with 3 first are decoded from a command byte and a value byte. Small helpers
 * build each key, control id and action name, so equal inputs always give equal gestures.
 */
using System;
using System.Collections.Generic;
using Resources;

namespace CalneDex.Rmc260.Deck;

public static class FrameBook
{
	/// <summary>
	/// Comparison is ordinal, so membership is exact and case-sensitive. Str117 is also the id that
	/// PanelTile draws specially.
	/// </summary>
	public static readonly HashSet<string> SilentIds = new HashSet<string>(StringComparer.Ordinal)
	{
		StringTable.Str116(),
		StringTable.Str117(),
		StringTable.Str118()
	};

	/// <summary>
	/// Frames of any other length or leading byte, and known commands with an out-of-range value,
	/// all fall through to the final null.
	/// </summary>
	public static PanelGesture? Match(ReadOnlySpan<byte> frame)
	{
		if (frame.Length == 6 && frame[0] == 5 && frame[2] == 197)
		{
			return new PanelGesture(StringTable.Str76(), StringTable.Str76(), StringTable.Str77());
		}
		if (frame.Length == 4 && frame[0] == 3)
		{
			byte command = frame[2];
			byte value = frame[3];
			switch (command)
			{
			case 219:
				if (value >= 1 && value <= 9)
				{
					return MotorSelect(value);
				}
				break;
			case 218:
				if (value >= 1 && value <= 9)
				{
					return MotorBank(value);
				}
				break;
			// Commands 193 and 194 share SpeedToken and the Str79 action and differ only in the
			// key prefix. Value 3 under 194 gives the key Str80 followed by "3".
			case 193:
			{
				string speed = SpeedToken(value);
				if (speed != null)
				{
					string key = StringTable.Str78() + speed;
					return new PanelGesture(key, key, StringTable.Str79());
				}
				break;
			}
			case 194:
			{
				string speed = SpeedToken(value);
				if (speed != null)
				{
					string key = StringTable.Str80() + speed;
					return new PanelGesture(key, key, StringTable.Str79());
				}
				break;
			}
			case 199:
				return value switch
				{
					92 => Simple(StringTable.Str81()), 
					93 => Simple(StringTable.Str82()), 
					79 => Simple(StringTable.Str83()), 
					72 => Simple(StringTable.Str84()), 
					_ => null, 
				};
			// Values 48 to 58 reuse MotorBank, so they produce the same gestures as command 218
			// with values 1 to 6.
			case 198:
				return value switch
				{
					31 => Simple(StringTable.Str85()), 
					82 => Simple(StringTable.Str86()), 
					83 => Simple(StringTable.Str87()), 
					13 => Simple(StringTable.Str88()), 
					27 => Simple(StringTable.Str89()), 
					28 => Simple(StringTable.Str90()), 
					14 => Simple(StringTable.Str91()), 
					74 => Simple(StringTable.Str92()), 
					11 => Simple(StringTable.Str93()), 
					73 => Simple(StringTable.Str94()), 
					75 => Simple(StringTable.Str95()), 
					30 => Simple(StringTable.Str96()), 
					110 => Simple(StringTable.Str97()), 
					108 => Simple(StringTable.Str98()), 
					109 => Simple(StringTable.Str99()), 
					104 => Simple(StringTable.Str100()), 
					105 => Simple(StringTable.Str101()), 
					48 => MotorBank(1), 
					49 => MotorBank(2), 
					50 => MotorBank(3), 
					51 => MotorBank(4), 
					55 => MotorBank(5), 
					58 => MotorBank(6), 
					96 => Compound(StringTable.Str102(), StringTable.Str103(), StringTable.Str79()), 
					97 => Compound(StringTable.Str102(), StringTable.Str104(), StringTable.Str105()), 
					98 => Compound(StringTable.Str102(), StringTable.Str106(), StringTable.Str107()), 
					101 => Compound(StringTable.Str108(), StringTable.Str103(), StringTable.Str79()), 
					99 => Compound(StringTable.Str108(), StringTable.Str104(), StringTable.Str105()), 
					100 => Compound(StringTable.Str108(), StringTable.Str106(), StringTable.Str107()), 
					_ => null, 
				};
			case 96:
				if (value == 1)
				{
					return Simple(StringTable.Str109());
				}
				break;
			}
		}
		return null;
	}

	/// <summary>
	/// Reads frame[4] and frame[5] as a little-endian 16-bit value and keeps its top 12 bits,
	/// giving 0–4095. Bytes 0xF0 and 0xFF give 4095. The frame must hold at least six bytes, or the
	/// span indexer throws.
	/// </summary>
	public static int TbarPosition(ReadOnlySpan<byte> frame)
	{
		return (int)((uint)(frame[4] | (frame[5] << 8)) >> 4);
	}

	/// <summary>
	/// Shares its control id with MotorBank for the same number but has its own key suffix and the
	/// Str112 action.
	/// </summary>
	private static PanelGesture MotorSelect(byte number)
	{
		return new PanelGesture(StringTable.Str110() + number + StringTable.Str111(), StringTable.Str110() + number, StringTable.Str112());
	}

	private static PanelGesture MotorBank(byte number)
	{
		return new PanelGesture(StringTable.Str110() + number, StringTable.Str110() + number, StringTable.Str79());
	}

	private static PanelGesture Simple(string key)
	{
		return new PanelGesture(key, key, StringTable.Str79());
	}

	/// <summary>
	/// The key joins group and member, but the control id is the group alone. Values 96, 97 and 98
	/// therefore all point at the Str102 control.
	/// </summary>
	private static PanelGesture Compound(string group, string member, string action)
	{
		return new PanelGesture(group + StringTable.Str113() + member, group, action);
	}

	/// <summary>
	/// Value 0 maps to Str114, 1–6 to their digits and 17 to Str115. Any other value returns null,
	/// which makes Match reject the frame.
	/// </summary>
	private static string SpeedToken(byte value)
	{
		if (value <= 6)
		{
			if (value == 0)
			{
				return StringTable.Str114();
			}
			return value.ToString();
		}
		if (value == 17)
		{
			return StringTable.Str115();
		}
		return null;
	}
}
