/*
 * Creates the EDIFACT export and import components by the interface type the caller asks for,
 * calling a stored delegate that builds a new object each time. The delegates are internal static
 * fields shared by all instances, so replacing one changes what every factory instance returns
 * until Reset restores it. The parameterless Erzeuge covers the upload, message, copier,
 * file-creator and e-mail interfaces. The overload with a parameter picks an importer by Tasks
 * value or a message builder by a code text. Any request it does not recognise yields null rather
 * than an exception.
 */
using System;
using ElvoNex.GlobaleDefinitionen.Edi;
using ElvoNex.Implementationen.Edifact.Export;
using ElvoNex.Implementationen.Edifact.Export.Orders;
using ElvoNex.Implementationen.Edifact.Import.DesAdv;
using ElvoNex.Implementationen.Edifact.Import.Invoic;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;
using Implementationen;
using IDateiKopierer = ElvoNex.Implementationen.Edifact.Export.IDateiKopierer;

namespace ElvoNex.Implementationen.Edifact
{
    public class EdifactFabrik : IFabrik
    {
        #region Instanzen

        /// <summary>
        /// Each delegate builds a fresh object per call; being internal and writable, they can be
        /// swapped within the assembly to return other implementations.
        /// </summary>
        internal static Func<IEdiOrdersFtpUpload> _EdiOrdersFtpUpload = () => new EdiOrdersFtpUpload();
        internal static Func<IEdiOrdersEmailVersenden> _EdiOrdersEmailVersenden = () => new EdiOrdersEmailVersenden();
        internal static Func<IEdiOrdersNachricht> _EdiOrdersNachricht = () => new EdiOrdersNachricht();
        internal static Func<IEdiOrdersNachricht> _EdiOrdersNachrichtFun = () => new EdiOrdersNachricht(new Export.Orders.FUN.DateinamenErstellerFun(), new OrdersNachrichtUmschlagFabrik(), new WinWaResourcenManager());
        internal static Func<IEdiOrdersNachricht> _EdiOrdersNachrichtBte = () => new EdiOrdersNachricht(new Export.Orders.BTE.DateinamenErstellerBte(), new OrdersNachrichtUmschlagFabrik(), new WinWaResourcenManager());
        internal static Func<IDateiKopierer> _DateiKopierer = () => new DateiKopierer();
        internal static Func<IDateiErsteller> _DateiErsteller = () => new DateiErsteller();
        internal static Func<IImportierer> _DesAdvImportierer = () => new DesAdvImportierer();
        internal static Func<IImportierer> _OrdRspImportierer = () => new Import.OrdRspImportierer();
        internal static Func<IImportierer> _InvoicImportierer = () => new InvoicImportierer();
        internal static Func<IImportierer> _FunOrdRspImportierer = () => new Import.FunOrdRspImportierer();
        internal static Func<IImportierer> _FunDesAdvImportierer = () => new Import.FunDesAdvImportierer();
        #endregion

        #region Public Methoden
        /// <summary>
        /// Returns a new instance, but all creation goes through the static delegates, so every
        /// instance behaves the same.
        /// </summary>
        public static IFabrik Invoke()
        {
            return new EdifactFabrik();
        }

        /// <summary>
        /// Restores only the default message builder, copier and file creator; any replacement of
        /// the other delegates stays in effect.
        /// </summary>
        public static void Reset()
        {
            _EdiOrdersNachricht = () => new EdiOrdersNachricht();
            _DateiKopierer = () => new DateiKopierer();
            _DateiErsteller = () => new DateiErsteller();
        }

        public T Erzeuge<T>() where T : class
        {
            // The test is on exact type identity, so asking for a concrete class or a derived
            // interface falls through to null.
            if (typeof(T) == typeof(IEdiOrdersFtpUpload))
                return (T)_EdiOrdersFtpUpload();

            if (typeof(T) == typeof(IEdiOrdersNachricht))
                return (T)_EdiOrdersNachricht();

            if (typeof(T) == typeof(IDateiKopierer))
                return (T)_DateiKopierer();

            if (typeof(T) == typeof(IDateiErsteller))
                return (T)_DateiErsteller();

            if (typeof(T) == typeof(IEdiOrdersEmailVersenden))
                return (T)_EdiOrdersEmailVersenden();

            return null;
        }
        public T Erzeuge<T>(object parameter) where T : class
        {
            if (typeof(T) == typeof(IImportierer))
            {
                Tasks task;
                // A missing or non-Tasks parameter ends an importer request with null at once.
                if (parameter is Tasks)
                {
                    task = (Tasks)parameter;
                }
                else
                {
                    return null;
                }

                if (task == Tasks.EdiDesAdv)
                    return (T)_DesAdvImportierer();
                if (task == Tasks.EdiOrdRsp)
                    return (T)_OrdRspImportierer();
                if (task == Tasks.EdiInvoic)
                    return (T)_InvoicImportierer();
                if (task == Tasks.FunOrdRsp)
                    return (T)_FunOrdRspImportierer();
                // A Tasks value outside these five falls through; since T is not
                // IEdiOrdersNachricht, the method then returns null at the end.
                if (task == Tasks.FunDesadv)
                    return (T)_FunDesAdvImportierer();
            }

            if (typeof(T) == typeof(IEdiOrdersNachricht))
            {
                // A non-string parameter becomes null here and is treated like an empty text.
                var parameterText = parameter as string;
                if (string.IsNullOrEmpty(parameterText))
                {
                    return null;
                }
                // The comparison is case-sensitive. "FUN" selects the builder with
                // DateinamenErstellerFun, while "fun" or any other non-empty text gets the default
                // builder from _EdiOrdersNachricht.
                if (parameterText == "FUN")
                    return (T)_EdiOrdersNachrichtFun();
                if (parameterText == "BTE")
                    return (T)_EdiOrdersNachrichtBte();
                return (T)_EdiOrdersNachricht();
            }

            return null;
        }
        #endregion
    }
}
