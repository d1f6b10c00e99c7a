// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.InMemory;

internal sealed class NewStub : INewOrderProductItemStub, INewOrderCompoundItemStub, INewOrderCompoundItemComponentStub, IClientStub
{
    public NewStub(Guid id) => Id = id;

    public Guid Id { get; }
}
