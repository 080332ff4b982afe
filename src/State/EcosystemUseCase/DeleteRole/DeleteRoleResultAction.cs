/*
 * Carries the removed role's Id into ReduceDeleteRoleResultAction; it may be null or empty.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteRole;

public class DeleteRoleResultAction
{
    public string Id { get; }

    public DeleteRoleResultAction(string id)
    {
        Id = id;
    }
}
