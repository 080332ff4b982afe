/*
 * Carries the deleted interaction's Id from the effect to the reducers; it may be null or empty.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteInteraction;

public class DeleteInteractionResultAction
{
    public string Id { get; }

    public DeleteInteractionResultAction(string id)
    {
        Id = id;
    }
}
