/*
 * Keeps an in-memory list of entities of type T, loaded through a session from the given provider
 * and optionally narrowed by a filter. The constructor registers OnMessageReceived against the
 * provider's message source. Qualifying DataChangedMessage notifications pass OnThrottledRefresh
 * to the shared refreshAction, which then calls Refresh. Dispose removes the registration and
 * disposes that action.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Singletons
{
    public abstract class AssemblyLocator
    {
        protected AssemblyLocator()
        {
        }

        public static Assembly CurrentAssembly
        {
            get => SingletonHolder194.GetAssembly(InstanceHolder1017.GetTypeFromHandle(typeof(AssemblyLocator).TypeHandle));
        }
    }

    public class EntityCache<T> : IDisposable where T : DBObject
    {
        private ISessionProvider sessionProvider;
        /// <summary>
        /// One action, built with a five-second delay, is shared by every qualifying notification.
        /// </summary>
        private ThrottledAction refreshAction = new ThrottledAction(Delay.FromSeconds(5d));

        private FilterExpression filter;

        /// <summary>
        /// Stays null until the first Refresh runs, so Items returns null before then.
        /// </summary>
        private List<T> items;

        public EntityCache(ISessionProvider provider, FilterExpression filterExpression = null)
        {
            filter = filterExpression;
            sessionProvider = provider;

            SharedHolder83.AddMessageReceived(InstanceHolder0679.GetMessageSource(sessionProvider), new EventHandler<MessageReceivedEventArgs>(OnMessageReceived));
        }

        public List<T> Items => items;

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage message = SingletonHolder1395.GetMessage(e) as DataChangedMessage;
            if (message == null)
            {
                return;
            }

            // Messages whose object type fails the Matches check against T end here without a
            // refresh.
            if (!StateHolder071.Matches(InstanceHolder1017.GetTypeFromHandle(typeof(T).TypeHandle), Holder91.GetObjectType(message)))
            {
                return;
            }

            DefaultHolder003.Run(refreshAction, new Action(OnThrottledRefresh), true);
        }

        public void Dispose()
        {
            LiftHolder15.DisposeAction(refreshAction);
            // A new delegate over the same method and instance compares equal to the one added in
            // the constructor, so this removal matches it.
            SelfInstanceHolder107.RemoveMessageReceived(InstanceHolder0679.GetMessageSource(sessionProvider), new EventHandler<MessageReceivedEventArgs>(OnMessageReceived));
        }

        public void Refresh()
        {
            ISession session = SessionFactory.OpenSession(sessionProvider);
            try
            {
                // With a null filter, which is the constructor default, T is queried with no Where
                // clause.
                if (filter != null)
                {
                    items = session.CreateQuery<T>().Where(filter).List();
                    return;
                }

                items = session.CreateQuery<T>().List();
            }
            finally
            {
                // Runs even when the query throws, so any session that OpenSession returned always
                // goes through ReleaseEnumerator.
                if (session != null)
                {
                    SingletonHolder595.ReleaseEnumerator(session);
                }
            }
        }

        private void OnThrottledRefresh()
        {
            Refresh();
        }
    }
}
