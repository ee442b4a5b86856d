/*
 * Holds one string constant naming the Postgres service for these custom actions.
 */
namespace PostgresCustomActions
{
    public static class Constants
    {
        public const string PostgresServiceName = "obvetix_postgres_analytics_db_service";
    }
}
