/// <summary>
/// A module that takes the app's directives; DockStation.Core sends it only those it lists.
/// </summary>
public interface ICore
{
    string[] GetListOfUsedDirectives();

    void SendDirective(string directive);
}
