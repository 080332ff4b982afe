/*
 * Checks the domain validators' basic rules directly, giving each a model that breaks a single
 * rule and a model that keeps it. Roles need a non-empty Id and Name, and agents need a Name and
 * an AgentType other than None. Value chains need a Name, interactions a Cardinality other than
 * None, and interaction types a non-empty Id.
 */
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Core.Domain.Validators;

namespace EcosystemMapGenerator.Tests.Core;

public class ValidatorTests
{
    [Fact]
    public void RulesRefuseEmptyNamesIdsAndNoneEnums()
    {
        Assert.False(new RoleValidator().Validate(new Role { Id = "", Name = "Buyer" }).IsValid);
        Assert.False(new RoleValidator().Validate(new Role { Id = "1", Name = "" }).IsValid);
        Assert.True(new RoleValidator().Validate(new Role { Id = "1", Name = "Buyer" }).IsValid);

        Assert.False(new AgentValidator().Validate(new Agent { Name = "", AgentType = AgentType.Actor }).IsValid);
        Assert.False(new AgentValidator().Validate(new Agent { Name = "Shop", AgentType = AgentType.None }).IsValid);
        Assert.True(new AgentValidator().Validate(new Agent { Name = "Shop", AgentType = AgentType.Object }).IsValid);

        Assert.False(new ValueChainValidator().Validate(new ValueChain { Name = "" }).IsValid);
        Assert.True(new ValueChainValidator().Validate(new ValueChain { Name = "Energy" }).IsValid);

        // An Interaction with only Cardinality set passes, so the validator requires no other
        // interaction field.
        Assert.False(new InteractionValidator().Validate(new Interaction { Cardinality = Cardinality.None }).IsValid);
        Assert.True(new InteractionValidator().Validate(new Interaction { Cardinality = Cardinality.OneToMany }).IsValid);

        Assert.False(new InteractionTypeValidator().Validate(new InteractionType { Id = "" }).IsValid);
        Assert.True(new InteractionTypeValidator().Validate(new InteractionType { Id = "1" }).IsValid);
    }
}
