using System.Windows;

namespace TordeLin
{
    ///<summary>
    ///Represents the window of a command, bound to its model
    ///</summary>
    public interface ICMLView<T>
    {
        T Model { get; set; }

        object DataContext { get; set; }

        bool IsClosed { get; }

        /// <summary>
        /// A modal view is shown with ShowDialog, and the model is processed once it closes.
        /// </summary>
        bool IsModal { get; }

        /// <summary>
        /// True when the user confirmed a modal view, so that its model is processed.
        /// </summary>
        bool ContinueExecution { get; }

        WindowState WindowState { get; set; }

        bool? ShowDialog();

        void Show();

        bool Focus();

        /// <summary>
        /// Called once a modeless view is shown.
        /// </summary>
        void ExecuteOnClick();
    }
}
