/*
 * Groups the directory, port and superuser name as one value-type record.
 */
namespace PostgresCustomActions
{
	public struct PostgreServicesParams
	{
		public string Dir { get; set; }
		public string Port { get; set; }
		public string SuperUser { get; set; }
	}
}
