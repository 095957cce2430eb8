// Stand-in for MySQL's Entity Framework 4 provider (invariant name MySql.Data.MySqlClient), which no registry serves here:
// it hands connections and commands on to MySqlConnector and writes MariaDB SQL for the command trees of labEntities' jobs.
using System;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using MySqlConnector;

namespace MySqlProvider
{
    /// <summary>
    /// Gives Entity Framework a factory whose GetService lookup returns the provider services,
    /// which turn each command tree into SQL text, and MySqlConnector objects, through a new
    /// SqlGenerator per tree.
    /// </summary>
    public sealed class ProviderFactory : DbProviderFactory, IServiceProvider
    {
        public static readonly ProviderFactory Instance = new ProviderFactory();

        static ProviderFactory()
        {
            // Mono's System.Data.Entity lacks EF's schema files; EntityFramework 6.4.4 carries them under the same names.
            var ef = typeof(System.Data.Entity.DbContext).Assembly;
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) => ef.GetManifestResourceInfo(args.Name) != null ? ef : null;
        }

        public override DbConnection CreateConnection() => new MySqlConnection();
        public override DbCommand CreateCommand() => new MySqlCommand();
        public override DbParameter CreateParameter() => new MySqlParameter();
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new MySqlConnectionStringBuilder();
        public object GetService(Type serviceType) => serviceType == typeof(DbProviderServices) ? ProviderServices.Instance : null;
    }

    public sealed class ProviderServices : DbProviderServices
    {
        public static readonly ProviderServices Instance = new ProviderServices();

        /// <summary>
        /// The token is fixed whatever server the connection reaches, whereas MySQL's provider
        /// derives it from the server version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "5.1";
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new ProviderManifest();
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            => CreateCommandDefinition(new SqlGenerator().Command(commandTree));
    }

    public sealed class ProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only four store types are described, far fewer than MySQL's own manifest declares.
        /// </summary>
        const string Types = @"<ProviderManifest Namespace=""MySql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest""><Types>
<Type Name=""int"" PrimitiveTypeKind=""Int32"" />
<Type Name=""varchar"" PrimitiveTypeKind=""String""><FacetDescriptions><MaxLength Minimum=""1"" Maximum=""65535"" DefaultValue=""255"" Constant=""false"" /><Unicode DefaultValue=""true"" Constant=""true"" /><FixedLength DefaultValue=""false"" Constant=""true"" /></FacetDescriptions></Type>
<Type Name=""datetime"" PrimitiveTypeKind=""DateTime""><FacetDescriptions><Precision DefaultValue=""0"" Constant=""true"" /></FacetDescriptions></Type>
<Type Name=""bool"" PrimitiveTypeKind=""Boolean"" /></Types></ProviderManifest>";

        public ProviderManifest() : base(XmlReader.Create(new StringReader(Types))) { }

        static PrimitiveTypeKind Kind(TypeUsage type) => ((PrimitiveType)type.EdmType).PrimitiveTypeKind;
        public override TypeUsage GetEdmType(TypeUsage storeType) => TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(Kind(storeType)));
        public override TypeUsage GetStoreType(TypeUsage edmType) => TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == Kind(edmType)));
        /// <summary>
        /// Every information request throws here, where MySQL's provider returns its store schema
        /// definition and mapping XML.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) => throw new NotSupportedException(informationType);
    }

    sealed class SqlGenerator
    {
        // One SELECT: a clause joins it while SQL's clause order allows, else what is built so far becomes a derived table.
        sealed class Select { public string From, Where, OrderBy, Limit, Columns; }

        readonly MySqlCommand command = new MySqlCommand();
        int tables;

        public DbCommand Command(DbCommandTree tree)
        {
            foreach (var p in tree.Parameters)
                command.Parameters.Add(new MySqlParameter { ParameterName = p.Key });
            command.CommandText = tree switch
            {
                DbQueryCommandTree q => Sql(Relation(q.Query)),
                DbInsertCommandTree i => Insert(i),
                DbUpdateCommandTree u => $"UPDATE {Table(u.Target)} SET {string.Join(", ", u.SetClauses.Cast<DbSetClause>().Select(c => $"{Scalar(c.Property)} = {Scalar(c.Value)}"))} WHERE {Scalar(u.Predicate)}",
                DbDeleteCommandTree d => $"DELETE FROM {Table(d.Target)} WHERE {Scalar(d.Predicate)}",
                _ => throw new NotSupportedException(tree.GetType().Name)
            };
            return command;
        }

        string Insert(DbInsertCommandTree i)
        {
            var sets = i.SetClauses.Cast<DbSetClause>().ToList();
            var sql = $"INSERT INTO {Table(i.Target)} ({string.Join(", ", sets.Select(c => Scalar(c.Property)))}) VALUES ({string.Join(", ", sets.Select(c => Scalar(c.Value)))})";
            if (i.Returning == null) return sql;
            var key = ((DbScanExpression)i.Target.Expression).Target.ElementType.KeyMembers[0].Name;
            return $"{sql}; SELECT {Columns(i.Returning)} FROM {Table(i.Target)} WHERE {Quote(key)} = LAST_INSERT_ID()";
        }

        static string Quote(string name) => $"`{name}`";
        static string Table(DbExpressionBinding target) => Quote(((DbScanExpression)target.Expression).Target.Name);

        static string Sql(Select s) => $"SELECT {s.Columns ?? "*"} FROM {s.From}" + (s.Where == null ? "" : " WHERE " + s.Where)
            + (s.OrderBy == null ? "" : " ORDER BY " + s.OrderBy) + (s.Limit == null ? "" : " LIMIT " + s.Limit);

        Select Input(DbExpression input, Func<Select, bool> clash)
        {
            var s = Relation(input);
            return clash(s) ? new Select { From = $"({Sql(s)}) AS t{++tables}" } : s;
        }

        Select Relation(DbExpression e)
        {
            Select s;
            switch (e)
            {
                case DbScanExpression scan:
                    return new Select { From = Quote(scan.Target.Name) };
                case DbFilterExpression f:
                    s = Input(f.Input.Expression, x => x.Where != null || x.Columns != null || x.Limit != null);
                    s.Where = Scalar(f.Predicate);
                    return s;
                case DbSortExpression o:
                    s = Input(o.Input.Expression, x => x.OrderBy != null || x.Limit != null);
                    s.OrderBy = string.Join(", ", o.SortOrder.Select(k => Scalar(k.Expression) + (k.Ascending ? "" : " DESC")));
                    return s;
                case DbLimitExpression l:
                    s = Input(l.Argument, x => x.Limit != null);
                    s.Limit = Scalar(l.Limit);
                    return s;
                case DbProjectExpression p:
                    s = Input(p.Input.Expression, x => x.Columns != null);
                    s.Columns = Columns(p.Projection);
                    return s;
                default:
                    throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        string Columns(DbExpression e) => e is DbNewInstanceExpression n && n.ResultType.EdmType is RowType row
            ? string.Join(", ", n.Arguments.Select((a, i) => $"{Scalar(a)} AS {Quote(row.Properties[i].Name)}"))
            : throw new NotSupportedException(e.ExpressionKind.ToString());

        /// <summary>
        /// Expression kinds outside this switch throw, while MySQL's provider translates many more
        /// kinds of canonical tree.
        /// </summary>
        string Scalar(DbExpression e) => e switch
        {
            DbPropertyExpression p => Quote(p.Property.Name),
            DbParameterReferenceExpression r => "@" + r.ParameterName,
            DbConstantExpression c => "@" + command.Parameters.Add(new MySqlParameter("c" + command.Parameters.Count, c.Value)).ParameterName,
            DbNullExpression _ => "NULL",
            DbAndExpression a => $"({Scalar(a.Left)} AND {Scalar(a.Right)})",
            DbOrExpression o => $"({Scalar(o.Left)} OR {Scalar(o.Right)})",
            DbNotExpression n => $"(NOT {Scalar(n.Argument)})",
            DbIsNullExpression n => $"({Scalar(n.Argument)} IS NULL)",
            DbComparisonExpression c => $"({Scalar(c.Left)} " + c.ExpressionKind switch
            {
                DbExpressionKind.Equals => "=",
                DbExpressionKind.NotEquals => "<>",
                DbExpressionKind.LessThan => "<",
                DbExpressionKind.LessThanOrEquals => "<=",
                DbExpressionKind.GreaterThan => ">",
                _ => ">="
            } + $" {Scalar(c.Right)})",
            _ => throw new NotSupportedException(e.ExpressionKind.ToString())
        };
    }
}
