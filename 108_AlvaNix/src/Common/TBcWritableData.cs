/*
 * Defines two writable-data types. One is an item carrying an ordinal code, -1 by default, with
 * change and delete event properties. The other is an array container that forwards adds, counts
 * and lookups to an inner TBcArrayData and can hold a change callback. ValidateAndConfigure is the
 * check a subclass such as TBcWritableTreeData runs before adding, while AddItem here stores items
 * unchecked.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;

       
namespace AlvaNix.Common
{
  public class TBcWritableItem : BrData.TBrWritableData, IBcWritableItem
  {
    int mv_nOrdinal;

    public TBcWritableItem()
      : this(-1) { }

    public TBcWritableItem(int ordinalCode)
    {
      mv_nOrdinal = ordinalCode;
    }

    protected void HandleWritableArrayChange(IUnknown sender, TBrWritableChangeType changeType = TBrWritableChangeType.Normal)
    {
      // Copying the delegate to a local before the null check keeps a handler removed on another
      // thread from causing a NullReferenceException. The sender argument is not passed on, and
      // this item is reported instead.
      var handler = OnWritableItemChanged;
      if (handler != null)
        handler.Invoke(this, changeType);
    }

    public int GetOrdinalCode()
    {
      return mv_nOrdinal;
    }

    public void SetOrdinalCode(int ordinalCode)
    {
      mv_nOrdinal = ordinalCode;
    }

    public TBrWritableDataEvent OnDeleteRequest { get; set; }
    public TBrWritableDataEvent OnWritableItemChanged { get; set; }


  }

  public class TBcWritableArrayData : BrData.TBrWritableData, IBcWritableArrayData
  {
    protected IBcArrayData mv_itemList = new TBcArrayData();

    protected TBrWritableDataEvent mv_eOnWritableArrayDataChange;

    public TBcWritableArrayData()
    {
    }

    public TBcWritableArrayData(TBrWritableDataEvent eOnWritableArrayDataChange)
    {
      mv_eOnWritableArrayDataChange = eOnWritableArrayDataChange;
    }

    public virtual void AddItem(IUnknown item, bool bIsNew = true)
    {
      // bIsNew is not passed on, and the inner list always receives false.
      mv_itemList.AddItem(item, false);
    }

    public virtual int CountItems()
    {
      return mv_itemList.CountItems();
    }


    public IBcKeyedItem FindItem(string strKey)
    {
      return mv_itemList.FindItem(strKey);
    }

    public IBcOrdinalItem FindItem(int nOrdinal)
    {
      return mv_itemList.FindItem(nOrdinal);
    }

    public IReadOnlyList<IUnknown> GetItems()
    {
      return mv_itemList.GetItems();
    }

    /// <summary>
    /// Checks the item for a blank or duplicate key and for a duplicate ordinal.
    /// </summary>
    /// <param name="item"></param>
    protected virtual void ValidateAndConfigure(IUnknown item)
    {
      IBcKeyedItem keyedItem = item as IBcKeyedItem;
      if (keyedItem != null)
      {
        // A key that is null, empty or only whitespace is rejected before the duplicate check
        // runs.
        if (String.IsNullOrWhiteSpace(keyedItem.GetKey()))
        {
          throw new BrData.TBrValidationException("Blank key", BrData.TBrValidationExceptionCode.BlankKey);
        }

        // An item implementing both interfaces is checked for its key first and then its ordinal,
        // and the first failure throws.
        if (FindItem(keyedItem.GetKey()) != null)
        {
          throw new BrData.TBrValidationException("Duplicate keys found",
            BrData.TBrValidationExceptionCode.DuplicateKey);
        }
      }


      IBcOrdinalItem indexedItem = item as IBcOrdinalItem;
      if (indexedItem != null)
      {
        int itmOrdinal = indexedItem.GetOrdinalCode();

        // Ordinals are checked whatever their value, so two ordinal items both left at the default
        // -1 collide.
        if (FindItem(itmOrdinal) != null)
        {
          throw new BrData.TBrValidationException("Duplicate ordinal found",
            BrData.TBrValidationExceptionCode.DuplicateOrdinal);
        }
      }
    }

  }

}
