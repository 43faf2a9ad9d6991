/*
 * Gives each derived MVC controller one lazily created DataModelsDataContext and helpers to run an
 * explicit database transaction on it. The DataContext property builds the context on first use,
 * and BeginTransaction, CommitTransaction and RollbackTransaction all work through that property
 * on the same instance. A transaction must be ended by commit or rollback before another can
 * begin. ResetDataContext and Dispose both roll back any pending transaction before disposing the
 * context.
 */
using VelmeDor.SPiDER.Data;
using System;
using System.Web.Mvc;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public abstract class DataContextControllerBase :
        Controller
    {
        /// <summary>
        /// Null until DataContext is first read, and null again after ResetDataContext.
        /// </summary>
        private DataModelsDataContext _DataContext;

        protected DataModelsDataContext DataContext
        {
            get
            {
                if (_DataContext == null)
                {
                    _DataContext = new DataModelsDataContext ();
                }

                return (_DataContext);
            }
        }

        protected DataContextControllerBase ()
        {
        }

        protected override void Dispose (Boolean disposing)
        {
            if (disposing && _DataContext != null)
            {
                if (_DataContext.Transaction != null)
                {
                    _DataContext.Transaction.Rollback ();
                    _DataContext.Transaction.Dispose ();
                    _DataContext.Transaction = null;
                }

                _DataContext.Dispose ();
            }

            base.Dispose (disposing);
        }

        protected void ResetDataContext ()
        {
            if (_DataContext != null)
            {
                if (_DataContext.Transaction != null)
                {
                    _DataContext.Transaction.Rollback ();
                }

                _DataContext.Dispose ();
                // Clearing the field makes the next DataContext read build a fresh context, so
                // later calls never touch the disposed one.
                _DataContext = null;
            }
        }

        protected void BeginTransaction ()
        {
            DataModelsDataContext dataContext = DataContext;

            // Only one transaction at a time is allowed per context, so a second BeginTransaction
            // without a commit or rollback in between throws.
            if (dataContext.Transaction != null)
            {
                throw new InvalidOperationException ();
            }

            // Starting a transaction on a connection requires it to be open, so an already open
            // connection is reused rather than reopened.
            if (dataContext.Connection.State != System.Data.ConnectionState.Open)
            {
                dataContext.Connection.Open ();
            }

            dataContext.Transaction = dataContext.Connection.BeginTransaction ();
        }

        protected void CommitTransaction ()
        {
            // Expects an earlier BeginTransaction on this same context; clearing Transaction
            // afterwards lets BeginTransaction be called again.
            DataModelsDataContext dataContext = DataContext;

            dataContext.Transaction.Commit ();
            dataContext.Transaction.Dispose ();
            dataContext.Transaction = null;
        }

        protected void RollbackTransaction ()
        {
            // Same precondition as CommitTransaction; the changes made inside the transaction are
            // discarded and the context can start a new one.
            DataModelsDataContext dataContext = DataContext;

            dataContext.Transaction.Rollback ();
            dataContext.Transaction.Dispose ();
            dataContext.Transaction = null;
        }
    }
}
