/*
 * Holds one symbol's quote data: prices as double, volumes, values and times as long, and the
 * symbol, exchange and type codes as strings. Every field is reached through a plain get/set
 * property with no validation, and two static helpers order items by Symbol using ordinal string
 * comparison.
 */
using System;

public sealed class KDataItem
{
	/// <summary>
	/// The only field the comparers read. It may be null, since nothing here requires a value.
	/// </summary>
	private string symbol;

	private long changeId;

	private long mTradingTime;

	private double dBidPx;

	private long dBidVol;

	private double dAskPx;

	private long dAskVol;

	private double dClosePx;

	private double mClosePx;

	private long dVol;

	private long dVal;

	private long mVol;

	private long tVol;

	private long tSide;

	private long dSellVol;

	private long dBuyVol;

	private long mSellVol;

	private long mBuyVol;

	private long dForeignBuy;

	private long dForeignSell;

	private double dHighPx;

	private double dLowPx;

	private double dOpenPx;

	private double mHighPx;

	private double mLowPx;

	private double mOpenPx;

	private long dPtVol;

	private long dPtVal;

	private double dRefPx;

	private double dCeilingPx;

	private double dFloorPx;

	private long openInterest;

	private long dTradingTime;

	private string exchangeCode;

	private string typeCode;

	private long bitFlag;

	private long cid;

	/// <summary>
	/// Leaves every field at its default: null for the three strings and zero for every price,
	/// volume, time and flag, so an item that has only been constructed compares as a null symbol.
	/// </summary>
	public KDataItem()
	{
	}

	/// <summary>
	/// Compares an item's symbol against a bare key string, so a caller can search a list sorted by
	/// CompareBySymbol without building a KDataItem for the key. The result is negative, zero or
	/// positive in ordinal order. For example "AAA" against "AAB" is negative, and "a" against "A"
	/// is positive because 'a' (97) is above 'A' (65). A null snapshot throws
	/// NullReferenceException.
	/// </summary>
	public static int CompareBySymbol(KDataItem snapshot, string value)
	{
		return string.CompareOrdinal(snapshot.symbol, value);
	}

	/// <summary>
	/// Has the shape of Comparison&lt;KDataItem&gt;, so it can be passed directly to List.Sort or
	/// Array.Sort. With ordinal comparison a null symbol sorts before any string, and two null
	/// symbols compare equal.
	/// </summary>
	public static int CompareBySymbol(KDataItem left, KDataItem right)
	{
		return string.CompareOrdinal(left.symbol, right.symbol);
	}

	/// <summary>
	/// This and every property below only read or overwrite their backing field. Nothing checks
	/// ranges, signs or consistency between related prices such as high and low.
	/// </summary>
	public string Symbol
	{
		get
		{
			return symbol;
		}
		set
		{
			symbol = value;
		}
	}

	public long ChangeId
	{
		get
		{
			return changeId;
		}
		set
		{
			changeId = value;
		}
	}

	public long MTradingTime
	{
		get
		{
			return mTradingTime;
		}
		set
		{
			mTradingTime = value;
		}
	}

	public double DBidPx
	{
		get
		{
			return dBidPx;
		}
		set
		{
			dBidPx = value;
		}
	}

	public long DBidVol
	{
		get
		{
			return dBidVol;
		}
		set
		{
			dBidVol = value;
		}
	}

	public double DAskPx
	{
		get
		{
			return dAskPx;
		}
		set
		{
			dAskPx = value;
		}
	}

	public long DAskVol
	{
		get
		{
			return dAskVol;
		}
		set
		{
			dAskVol = value;
		}
	}

	public double DClosePx
	{
		get
		{
			return dClosePx;
		}
		set
		{
			dClosePx = value;
		}
	}

	public double MClosePx
	{
		get
		{
			return mClosePx;
		}
		set
		{
			mClosePx = value;
		}
	}

	public long DVol
	{
		get
		{
			return dVol;
		}
		set
		{
			dVol = value;
		}
	}

	public long DVal
	{
		get
		{
			return dVal;
		}
		set
		{
			dVal = value;
		}
	}

	public long MVol
	{
		get
		{
			return mVol;
		}
		set
		{
			mVol = value;
		}
	}

	public long TVol
	{
		get
		{
			return tVol;
		}
		set
		{
			tVol = value;
		}
	}

	public long TSide
	{
		get
		{
			return tSide;
		}
		set
		{
			tSide = value;
		}
	}

	public long DSellVol
	{
		get
		{
			return dSellVol;
		}
		set
		{
			dSellVol = value;
		}
	}

	public long DBuyVol
	{
		get
		{
			return dBuyVol;
		}
		set
		{
			dBuyVol = value;
		}
	}

	public long MSellVol
	{
		get
		{
			return mSellVol;
		}
		set
		{
			mSellVol = value;
		}
	}

	public long MBuyVol
	{
		get
		{
			return mBuyVol;
		}
		set
		{
			mBuyVol = value;
		}
	}

	public long DForeignBuy
	{
		get
		{
			return dForeignBuy;
		}
		set
		{
			dForeignBuy = value;
		}
	}

	public long DForeignSell
	{
		get
		{
			return dForeignSell;
		}
		set
		{
			dForeignSell = value;
		}
	}

	public double DHighPx
	{
		get
		{
			return dHighPx;
		}
		set
		{
			dHighPx = value;
		}
	}

	public double DLowPx
	{
		get
		{
			return dLowPx;
		}
		set
		{
			dLowPx = value;
		}
	}

	public double DOpenPx
	{
		get
		{
			return dOpenPx;
		}
		set
		{
			dOpenPx = value;
		}
	}

	public double MHighPx
	{
		get
		{
			return mHighPx;
		}
		set
		{
			mHighPx = value;
		}
	}

	public double MLowPx
	{
		get
		{
			return mLowPx;
		}
		set
		{
			mLowPx = value;
		}
	}

	public double MOpenPx
	{
		get
		{
			return mOpenPx;
		}
		set
		{
			mOpenPx = value;
		}
	}

	public long DPtVol
	{
		get
		{
			return dPtVol;
		}
		set
		{
			dPtVol = value;
		}
	}

	public long DPtVal
	{
		get
		{
			return dPtVal;
		}
		set
		{
			dPtVal = value;
		}
	}

	public double DRefPx
	{
		get
		{
			return dRefPx;
		}
		set
		{
			dRefPx = value;
		}
	}

	public double DCeilingPx
	{
		get
		{
			return dCeilingPx;
		}
		set
		{
			dCeilingPx = value;
		}
	}

	public double DFloorPx
	{
		get
		{
			return dFloorPx;
		}
		set
		{
			dFloorPx = value;
		}
	}

	public long OpenInterest
	{
		get
		{
			return openInterest;
		}
		set
		{
			openInterest = value;
		}
	}

	public long DTradingTime
	{
		get
		{
			return dTradingTime;
		}
		set
		{
			dTradingTime = value;
		}
	}

	public string ExchangeCode
	{
		get
		{
			return exchangeCode;
		}
		set
		{
			exchangeCode = value;
		}
	}

	public string TypeCode
	{
		get
		{
			return typeCode;
		}
		set
		{
			typeCode = value;
		}
	}

	/// <summary>
	/// Stored and returned as a raw long; no bit meanings are defined or tested anywhere in this
	/// class.
	/// </summary>
	public long BitFlag
	{
		get
		{
			return bitFlag;
		}
		set
		{
			bitFlag = value;
		}
	}

	public long CID
	{
		get
		{
			return cid;
		}
		set
		{
			cid = value;
		}
	}
}
