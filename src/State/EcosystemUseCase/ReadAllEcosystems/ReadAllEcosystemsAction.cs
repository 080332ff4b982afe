/*
 * Parameterless request to load the full list of ecosystems from the server.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;

public class ReadAllEcosystemsAction
{
}
