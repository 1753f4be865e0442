// Stand-in replacing System.Data.OleDb.OleDbSchemaGuid: only the Tables schema the project asks for.
namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }
}
