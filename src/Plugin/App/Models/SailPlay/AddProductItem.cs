using System;
using System.Collections.Generic;
using Plugin.App.Interfaces;
using ReactiveUI;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Plugin.App.Models.SailPlay;

/// <summary>
/// Продукт для кнопки добавления в заказ (подарок гостя)
/// </summary>
public class AddProductItem
{
    /// <summary>Id продукта iiko</summary>
    public Guid Id { get; set; }

    /// <summary>Название</summary>
    public string Name { get; set; }

    /// <summary>Цена</summary>
    public decimal Price { get; set; }

    /// <summary>Комментарий к позиции</summary>
    public string Comment { get; set; }

    /// <summary>Модификаторы по умолчанию (Id, количество)</summary>
    public List<ModifyItem> ModifierItems { get; set; } = new List<ModifyItem>();

    /// <summary>Заказ</summary>
    public IOrder Order { get; set; }

    /// <summary>Сервис операций iikoFront</summary>
    public IOperationService OperationService { get; set; }

    /// <summary>Сервис окон</summary>
    public IViewService ViewService { get; set; }

    /// <summary>Экран, в котором показана кнопка</summary>
    public IScreen Screen { get; set; }

    /// <summary>Учётные данные для изменения заказа</summary>
    public ICredentials Credentials { get; set; }
}
