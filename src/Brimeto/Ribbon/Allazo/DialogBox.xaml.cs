using System.Windows;
using TordeLin;

namespace Brimeto.Ribbon.Allazo;
/// <summary>
/// Lists the picked pipes' wall thicknesses; OK continues the command, Cancel or closing ends it.
/// </summary>
public partial class DialogBox : Window, ICMLView<AllazoModel>
{
    public DialogBox()
    {
        InitializeComponent();
        Closed += (sender, e) => IsClosed = true;
    }

    public AllazoModel Model { get; set; }

    public bool IsClosed { get; private set; }

    public bool IsModal => true;

    public bool ContinueExecution { get; private set; }

    public void ExecuteOnClick() { }

    private void OnOk(object sender, RoutedEventArgs e)
    {
        ContinueExecution = true;
        Close();
    }
}
