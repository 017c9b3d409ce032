// Stand-in for Steema TeeChart (a commercial chart control no registry serves). The code only
// imports the Steema.TeeChart.Editors namespace; this type lets the namespace exist.
namespace Steema.TeeChart.Editors
{
	public static class EditorsNamespace { }
}
