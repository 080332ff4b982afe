/*
 * Message naming the interaction to delete; the Id is set once at construction.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteInteraction;

public class DeleteInteractionAction
{
    public string Id { get; }

    public DeleteInteractionAction(string id)
    {
        Id = id;
    }
}
