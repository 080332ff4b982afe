/*
 * Request to delete the role with this Id, handled by DeleteRoleActionEffect.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteRole;

public class DeleteRoleAction
{
    public string Id { get; }

    public DeleteRoleAction(string id)
    {
        Id = id;
    }
}
