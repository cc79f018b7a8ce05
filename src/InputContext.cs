/*
 * Entitas context for input entities, sized and named from InputComponentsLookup, with creation
 * index starting at 0 and SafeAERC reference counting for each entity.
 */
using Entitas;

public sealed class InputContext
    //-:cn.sub
    : Entitas.Context<InputEntity>
    //+:cn.sub
{
    public InputContext()
        //-:cn.sub
        : base(InputComponentsLookup.TotalComponents, 0,
            new Entitas.ContextInfo("Input",
                InputComponentsLookup.componentNames,
                InputComponentsLookup.componentTypes),
            (entity) => new Entitas.SafeAERC(entity))
    //+:cn.sub
    {
    }
}
