public sealed class SymbolInfo
{
    private string symbol;
    private string exchangeCode;
    private string name;
    private string typeCode;
    private long bitFlag;
    private string encryptedSymbol = string.Empty;
    private long cid = -1;

    public string Symbol
    {
        get
        {
            return symbol;
        }
        set
        {
            symbol = value.Trim();
        }
    }

    public static int CompareSymbols(SymbolInfo pA, SymbolInfo pB)
    {
        return string.CompareOrdinal(pA.symbol, pB.symbol);
    }

    public static int CompareSymbolToText(SymbolInfo pA, string pB)
    {
        return string.CompareOrdinal(pA.symbol, pB);
    }

    public string EncryptedSymbol
    {
        get
        {
            lock (this)
            {
                if (string.IsNullOrEmpty(encryptedSymbol))
                {
                    encryptedSymbol = DatabaseManager.ComputeMd5Hash(symbol);
                }
                return encryptedSymbol;
            }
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

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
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
