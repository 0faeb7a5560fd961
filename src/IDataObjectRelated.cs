/*
 * Lets an object report whether it relates to a data object's Guid.
 */
using System;

namespace RentaZo.SharedData
{
    public interface IDataObjectRelated
    {
        bool IsRelatedToDataOject(Guid guid);
    }
}
