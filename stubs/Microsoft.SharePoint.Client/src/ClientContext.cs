// Stand-in for the SharePoint client library (CSOM): the client context, client objects and their
// collections, over the folder that stands in for the server (see StandInSite.cs). Written for this
// project from what its code calls; not the vendor's code. Load and LoadQuery only record what is
// asked; ExecuteQuery runs the recorded requests in order and throws ServerException for what does
// not exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Security;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext
    {
        private readonly List<Action> _pending = new List<Action>();
        private Web _web;
        private Site _site;
        internal readonly StandInSite StandIn;

        public ClientContext(string webFullUrl)
        {
            Url = webFullUrl;
            StandIn = new StandInSite(webFullUrl);
        }

        public string Url { get; }
        public Web Web => _web ?? (_web = new Web(this));
        public Site Site => _site ?? (_site = new Site(this));
        public int RequestTimeout { get; set; }
        public ICredentials Credentials { get; set; }
        public event EventHandler<WebRequestEventArgs> ExecutingWebRequest;

        // Sign-in is not rebuilt: the user is the one named in the credentials, or this machine's user
        internal string UserName => (Credentials as SharePointOnlineCredentials)?.UserName ?? Environment.UserName;

        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            Queue(() =>
            {
                clientObject.Refresh();
                foreach (var retrieval in retrievals) LoadPath(retrieval.Body, clientObject);
            });
        }

        public IEnumerable<T> LoadQuery<T>(IQueryable<T> clientObjects) where T : ClientObject
        {
            var result = new List<T>();
            Queue(() =>
            {
                foreach (var collection in CollectionFinder.Find(clientObjects.Expression)) collection.Refresh();
                result.AddRange(clientObjects);
            });
            return result;
        }

        public void ExecuteQuery()
        {
            ExecutingWebRequest?.Invoke(this, new WebRequestEventArgs());
            var batch = _pending.ToArray();
            _pending.Clear();
            lock (StandInSite.Lock)
                foreach (var request in batch) request();
        }

        internal void Queue(Action request) => _pending.Add(request);

        // Loads the client objects met along a retrieval such as f => f.ListItemAllFields.Id
        private static object LoadPath(Expression expression, object root)
        {
            if (expression is UnaryExpression unary) return LoadPath(unary.Operand, root);
            if (!(expression is MemberExpression member)) return root;
            var value = ((PropertyInfo)member.Member).GetValue(LoadPath(member.Expression, root));
            (value as ClientObject)?.Refresh();
            return value;
        }
    }

    public class ClientObject
    {
        internal ClientObject(ClientContext context)
        {
            Context = context;
        }

        public ClientContext Context { get; }

        internal virtual void Refresh()
        {
        }
    }

    public class ClientResult<T>
    {
        public T Value { get; internal set; }
    }

    public class ServerException : Exception
    {
        public ServerException(string message) : base(message)
        {
        }
    }

    public class WebRequestEventArgs : EventArgs
    {
    }

    public class SharePointOnlineCredentials : ICredentials
    {
        private readonly SecureString _password;

        public SharePointOnlineCredentials(string username, SecureString password)
        {
            UserName = username;
            _password = password;
        }

        public string UserName { get; }

        public NetworkCredential GetCredential(Uri uri, string authType) => new NetworkCredential(UserName, _password);
    }

    internal interface IClientCollection
    {
        void Refresh();
        IQueryable Loaded { get; }
    }

    // A collection is queried with LINQ as in the real library; the query runs on what the
    // collection held at its last load
    public abstract class ClientObjectCollection<T> : ClientObject, IQueryable<T>, IClientCollection where T : ClientObject
    {
        internal readonly List<T> Items = new List<T>();

        internal ClientObjectCollection(ClientContext context) : base(context)
        {
        }

        public int Count => Items.Count;

        internal abstract IEnumerable<T> Fetch();

        internal override void Refresh()
        {
            var items = Fetch().ToList();
            Items.Clear();
            Items.AddRange(items);
        }

        void IClientCollection.Refresh() => Refresh();
        IQueryable IClientCollection.Loaded => Items.AsQueryable();
        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        Type IQueryable.ElementType => typeof(T);
        Expression IQueryable.Expression => Expression.Constant(this);
        IQueryProvider IQueryable.Provider => new CollectionQueryProvider();
    }

    public static class ClientObjectQueryableExtension
    {
        // Every property of the stand-in's objects comes with them, so nothing more is to be included
        public static IQueryable<T> Include<T>(this IQueryable<T> clientObjects, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
            => clientObjects;
    }

    internal class CollectionQueryProvider : IQueryProvider
    {
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new CollectionQuery<TElement>(this, expression);

        public IQueryable CreateQuery(Expression expression) => throw new NotSupportedException();

        public TResult Execute<TResult>(Expression expression) => (TResult)Execute(expression);

        public object Execute(Expression expression) =>
            Expression.Lambda(new CollectionFinder().Visit(expression)).Compile().DynamicInvoke();
    }

    internal class CollectionQuery<T> : IOrderedQueryable<T>
    {
        private readonly CollectionQueryProvider _provider;

        internal CollectionQuery(CollectionQueryProvider provider, Expression expression)
        {
            _provider = provider;
            Expression = expression;
        }

        public Expression Expression { get; }
        public Type ElementType => typeof(T);
        public IQueryProvider Provider => _provider;
        public IEnumerator<T> GetEnumerator() => _provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // Finds the collections a query reads, and puts their loaded items in their place to run it
    internal class CollectionFinder : ExpressionVisitor
    {
        private readonly List<IClientCollection> _found = new List<IClientCollection>();

        internal static List<IClientCollection> Find(Expression expression)
        {
            var finder = new CollectionFinder();
            finder.Visit(expression);
            return finder._found;
        }

        protected override Expression VisitConstant(ConstantExpression node)
        {
            if (!(node.Value is IClientCollection collection)) return node;
            _found.Add(collection);
            return Expression.Constant(collection.Loaded, typeof(IQueryable<>).MakeGenericType(collection.Loaded.ElementType));
        }
    }
}
