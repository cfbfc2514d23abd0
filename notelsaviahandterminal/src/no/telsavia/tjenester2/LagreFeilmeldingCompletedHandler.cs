
namespace no.telsavia.handterminal.no.telsavia.tjenester2
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void RapporterCompletedEventHandler(object sender, RapporterCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void LagreFeilmeldingCompletedEventHandler(object sender, LagreFeilmeldingCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void RapporterUnntakCompletedEventHandler(object sender, RapporterUnntakCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void RapporterUnntakFullCompletedEventHandler(object sender, RapporterUnntakFullCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void RapporterUnntak_v3CompletedEventHandler(object sender, RapporterUnntak_v3CompletedEventArgs e);
}
