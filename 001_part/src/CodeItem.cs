/// <summary>
/// One record type of the server's type list (TradingApi.GetRecordTypes). The lookups of
/// RecordListForm show TypeName and take RT or TypeId as their value.
/// </summary>
public sealed class CodeItem
{
    private string m_typeName;
    private string m_rt;
    private string m_typeId;

    public CodeItem() { }

    public string TypeName
    {
        get { return m_typeName; }
        set { m_typeName = value; }
    }

    public string RT
    {
        get { return m_rt; }
        set { m_rt = value; }
    }

    public string TypeId
    {
        get { return m_typeId; }
        set { m_typeId = value; }
    }
}
