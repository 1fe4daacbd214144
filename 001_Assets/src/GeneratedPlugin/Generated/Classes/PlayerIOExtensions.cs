/*
 * Copies the public fields of an object to and from PlayerIO storage by reflection. Game entries
 * can be saved to a DatabaseObject and loaded back from a DatabaseObject or from a read-only
 * VaultItem. Each entry point wraps its target in an IPlayerIODataInterface adapter and hands
 * LoopOverFields either SaveFieldToInterface or LoadFieldFromInterface, which is then applied to
 * each qualifying field. At the top level only fields marked with JsonDataField and
 * isDatabaseField take part. Nested objects must carry System.SerializableAttribute and become
 * sub-DatabaseObjects, while arrays become DatabaseArrays handled element by element through
 * DatabaseArrayIFC. Unsupported types are reported through GeneratedPlugin.DebugLogError and
 * skipped.
 */
using System;
using System.Reflection;
using PlayerIOClient;

public static class PlayerIOExtensions
{
    /// <summary>
    /// Signature shared by the save and load per-field handlers, so LoopOverFields walks fields the
    /// same way in both directions. The generation argument is the nesting depth that
    /// LoopOverFields checks.
    /// </summary>
    delegate void FieldOperation(IPlayerIODataInterface pioIfc, object obj, FieldInfo fieldInfo, int generation);

    //
    // DATABASE OBJECT
    //
    public static void SaveToDatabaseObject(this DatabaseObject dbObj, object obj)
    {
        // Saving writes into dbObj in place. A field whose value is null is not written, so any
        // value already stored under that name is kept.
        var pioIfc = new DatabaseObjectIFC(dbObj);
        LoopOverFields(SaveFieldToInterface, pioIfc, obj, 0, true);
    }

    public static void LoadFromDatabaseObject(this DatabaseObject dbObj, object obj)
    {
        var pioIfc = new DatabaseObjectIFC(dbObj);
        // Loading overwrites every selected field on obj, using the adapter defaults for names
        // that dbObj lacks. For example, an int field with no stored value becomes 0.
        LoopOverFields(LoadFieldFromInterface, pioIfc, obj, 0, true);
    }

    public static T LoadEntryFromDatabaseObject<T>(this DatabaseObject dbObj) where T : ManagedEntry
    {
        // The entry id comes from Key, which Convert.ToInt32 must be able to parse: "42" gives 42,
        // while a non-numeric key throws before any field is read. The fetched entry is then
        // filled from the stored fields and returned.
        T entry = JsonManager.GetEntry<T>(System.Convert.ToInt32(dbObj.Key));
        LoadFromDatabaseObject(dbObj, entry);
        return entry;
    }

    //
    // VaultItem (read-only)
    //
    public static void SaveToDatabaseObject(this VaultItem vaultItem, object obj)
    {
        // Every Set on VaultItemIFC only logs. This call therefore walks the fields and builds any
        // nested arrays or objects, but stores nothing on the item.
        var pioIfc = new VaultItemIFC(vaultItem);
        LoopOverFields(SaveFieldToInterface, pioIfc, obj, 0, true);
    }

    public static void LoadFromDatabaseObject(this VaultItem vaultItem, object obj)
    {
        // VaultItemIFC implements the name-keyed reads, so loading works field for field as it
        // does for a DatabaseObject.
        var pioIfc = new VaultItemIFC(vaultItem);
        LoopOverFields(LoadFieldFromInterface, pioIfc, obj, 0, true);
    }

    public static T LoadEntryFromDatabaseObject<T>(this VaultItem vaultItem) where T : ManagedEntry
    {
        // Same flow as the DatabaseObject overload, except that the id is parsed from ItemKey.
        T entry = JsonManager.GetEntry<T>(System.Convert.ToInt32(vaultItem.ItemKey));
        LoadFromDatabaseObject(vaultItem, entry);
        return entry;
    }


    //this one recursively loops over fields
    static void LoopOverFields(FieldOperation operation, IPlayerIODataInterface pioIfc, object obj, int generation, bool topLevel = false)
    {
        // Depth guard: once nesting passes five levels, it reports an error that names the
        // offending type.
        if (generation > 5)
        {
            GeneratedPlugin.DebugLogError("Cannot serialize playerio object. Nested too deep on type " + obj.GetType());
        }

        //when saving/loading a sub-object, it needs to have serializable attribute
        if (!topLevel && System.Attribute.GetCustomAttribute(obj.GetType(), typeof(System.SerializableAttribute)) == null)
            GeneratedPlugin.DebugLogError("Cannot serialize playerio object. No System.SerializableAttribute on type " + obj.GetType());

        // Type.GetFields() with no binding flags returns public fields, static ones included, so
        // the loop filters out statics itself.
        FieldInfo[] fieldInfos = obj.GetType().GetFields();
        for (int i = 0; i < fieldInfos.Length; i++)
        {
            var fieldInfo = fieldInfos[i];
            if (fieldInfo.IsStatic || !fieldInfo.IsPublic)
                continue;

            //at the top level, get our JsonDataField attributes and check if this field is one to save to the database
            var jsonDataAttribute = System.Attribute.GetCustomAttribute(fieldInfo, typeof(JsonDataField)) as JsonDataField;
            // Only the top-level object is filtered by JsonDataField. Nested serializable objects
            // are walked with topLevel false, so all of their public instance fields are
            // processed.
            if (topLevel && (jsonDataAttribute == null || !jsonDataAttribute.isDatabaseField))
                continue;

            //execute the operation on this field
            operation(pioIfc, obj, fieldInfo, generation);
        }
    }

    //
    // Setting database object fields
    //
    static void SaveFieldToInterface(IPlayerIODataInterface pioIfc, object obj, FieldInfo fieldInfo, int generation)
    {
        string fieldName = fieldInfo.Name;
        object fieldVal = fieldInfo.GetValue(obj);
        var t = fieldInfo.FieldType;

        // A null reference value is not written, which leaves the field absent. For example, a
        // null string saved here loads back as string.Empty through DatabaseObjectIFC.
        if (fieldVal == null)
            return; //this saves us a lot of tests

        // Branches compare exact types. byte[] is tested before the general array branch, so it is
        // stored as a byte blob rather than as a DatabaseArray.
        if (t == typeof(int))
        {
            pioIfc.Set(fieldName, (int)fieldVal);
        }
        else if (t == typeof(float))
        {
            pioIfc.Set(fieldName, (float)fieldVal);
        }
        else if (t == typeof(string))
        {
            pioIfc.Set(fieldName, fieldVal as string);
        }
        else if (t == typeof(bool))
        {
            pioIfc.Set(fieldName, (bool)fieldVal);
        }
        else if (t == typeof(byte[]))
        {
            pioIfc.Set(fieldName, fieldVal as byte[]);
        }
        else if (t == typeof(double))
        {
            pioIfc.Set(fieldName, (double)fieldVal);
        }
        else if (t == typeof(long))
        {
            pioIfc.Set(fieldName, (long)fieldVal);
        }
        else if (t == typeof(uint))
        {
            pioIfc.Set(fieldName, (uint)fieldVal);
        }
        else if (t == typeof(DateTime))
        {
            pioIfc.Set(fieldName, (DateTime)fieldVal);
        }
        else if (t.BaseType == typeof(System.Array))
        {
            // Any other array type reaches this branch, because its BaseType is System.Array. The
            // elements are written into a fresh DatabaseArray, which is then stored under the
            // field name.
            DatabaseArray dbArray = new DatabaseArray();
            DatabaseArrayIFC dbArrayIFC = new DatabaseArrayIFC(dbArray);

            System.Array arr = fieldVal as System.Array;
            SaveToDatabaseArray(dbArrayIFC, arr, t.GetElementType(), generation);
            
            pioIfc.Set(fieldName, dbArray);
        }
        else if (t == typeof(DatabaseObject))
        {
            pioIfc.Set(fieldName, (DatabaseObject)fieldVal);
        }
        else if (t == typeof(AssetManagerRef))
        {
            // AssetManagerRef is stored as its guid string, and the load side rebuilds it with an
            // explicit cast from that string.
            pioIfc.Set(fieldName, ((AssetManagerRef)fieldVal).guid);
        }
        else if (t == typeof(ManagedEntryRef))
        {
            // A ManagedEntryRef tagged with RequireType(LocalizedStringEntry) is stored as the
            // localized text returned by QUALARAText, not as a number. Every other ManagedEntryRef
            // is stored as its id.
            RequireType requireTypeInfo = System.Attribute.GetCustomAttribute(fieldInfo, typeof(RequireType)) as RequireType;
            if (requireTypeInfo != null && requireTypeInfo.type == typeof(LocalizedStringEntry))
                pioIfc.Set(fieldName, QUALARAText.GetLocalizedString((ManagedEntryRefStruct)((ManagedEntryRef)fieldVal)));
            else
                pioIfc.Set(fieldName, ((ManagedEntryRef)fieldVal).id);
        }
        else if (t.IsEnum)
        {
            // Unboxing to int requires the enum's underlying type to be int. An enum declared over
            // byte or long throws InvalidCastException on this cast.
            pioIfc.Set(fieldName, (int)fieldVal);
        }
        else if (System.Attribute.GetCustomAttribute(t, typeof(System.SerializableAttribute)) != null) //to be serializable, needs the attribute
        {
            // A nested serializable object becomes its own DatabaseObject, filled by a recursive
            // LoopOverFields with topLevel false, and is then attached under the field name.
            var subIfc = new DatabaseObject();
            var databaseObjectIFC = new DatabaseObjectIFC(subIfc);
            LoopOverFields(SaveFieldToInterface, databaseObjectIFC, fieldVal, generation, false);

            pioIfc.Set(fieldName, subIfc);
        }
        else
        {
            GeneratedPlugin.DebugLogError("Cannot create field on database object: Type does not have System.SerializableAttriute: " + t.ToString());
        }
    }

    //
    // Loading database object fields
    //
    static void LoadFieldFromInterface(IPlayerIODataInterface pioIfc, object obj, FieldInfo fieldInfo, int generation)
    {
        // The field name doubles as the database key, so renaming a field leaves data saved under
        // the old name unread.
        string fieldName = fieldInfo.Name;
        object fieldVal;
        var t = fieldInfo.FieldType;

        // Each branch replaces the field value with whatever the adapter returns. An absent name
        // therefore overwrites the existing value with the adapter's default.
        if (t == typeof(int))
        {
            fieldInfo.SetValue(obj, pioIfc.GetInt(fieldName));
        }
        else if (t == typeof(ManagedEntryRef))
        {
        }
        else if (t == typeof(float))
        {
            fieldInfo.SetValue(obj, pioIfc.GetFloat(fieldName));
        }
        else if (t == typeof(string))
        {
            fieldInfo.SetValue(obj, pioIfc.GetString(fieldName));
        }
        else if (t == typeof(AssetManagerRef))
        {
            // Reverses the guid save by casting the string back to AssetManagerRef. An absent
            // field passes string.Empty to that cast.
            fieldInfo.SetValue(obj, (AssetManagerRef)pioIfc.GetString(fieldName));
        }
        else if (t == typeof(bool))
        {
            fieldInfo.SetValue(obj, pioIfc.GetBool(fieldName));
        }
        else if (t == typeof(byte[]))
        {
            fieldInfo.SetValue(obj, pioIfc.GetBytes(fieldName));
        }
        else if (t == typeof(double))
        {
            fieldInfo.SetValue(obj, pioIfc.GetDouble(fieldName));
        }
        else if (t == typeof(long))
        {
            fieldInfo.SetValue(obj, pioIfc.GetLong(fieldName));
        }
        else if (t == typeof(uint))
        {
            fieldInfo.SetValue(obj, pioIfc.GetUInt(fieldName));
        }
        else if (t == typeof(DateTime))
        {
            fieldInfo.SetValue(obj, pioIfc.GetDateTime(fieldName));
        }
        else if (t.BaseType == typeof(System.Array))
        {
            // A missing array sets the field to null. Otherwise a new array of the stored count is
            // created and filled index by index; for example, a stored array of 3 entries gives a
            // length-3 array.
            DatabaseArray dbArray = pioIfc.GetArray(fieldName);
            if (dbArray != null)
            {
                DatabaseArrayIFC dbArrayIFC = new DatabaseArrayIFC(dbArray);
                Type elementType = t.GetElementType();
                System.Array arr = System.Array.CreateInstance(elementType, dbArray.Count);
                LoadFromDatabaseArray(dbArrayIFC, arr, elementType, generation);
                fieldInfo.SetValue(obj, arr);
            }
            else
                fieldInfo.SetValue(obj, null);
        }
        else if (t == typeof(DatabaseObject))
        {
            fieldInfo.SetValue(obj, pioIfc.GetObject(fieldName));
        }
        else if (t.IsEnum)
        {
            // Stored ints are converted back with Enum.ToObject, which also accepts values that
            // match no named member.
            fieldInfo.SetValue(obj, Enum.ToObject(t, pioIfc.GetInt(fieldName)));
        }
        else if (System.Attribute.GetCustomAttribute(t, typeof(System.SerializableAttribute)) != null) //to be serializable, needs the attribute
        {
            // A sub-object must be a value type or have a public parameterless constructor,
            // because Activator.CreateInstance builds a fresh instance before its fields are
            // loaded. A missing sub-object leaves the field null.
            DatabaseObject dbObjSub = pioIfc.GetObject(fieldName);
            if (dbObjSub != null) //could be empty because saved as empty on database
            {
                DatabaseObjectIFC dbObjIFC = new DatabaseObjectIFC(dbObjSub);
                fieldVal = Activator.CreateInstance(t);
                // The depth passed down is one higher, and that depth is what the guard at the top
                // of LoopOverFields checks.
                LoopOverFields(LoadFieldFromInterface, dbObjIFC, fieldVal, generation + 1, false);

                fieldInfo.SetValue(obj, fieldVal);
            }
            else
            {
                fieldInfo.SetValue(obj, null);
            }
        }
        else
        {
            GeneratedPlugin.DebugLogError("Cannot load field from database object: Type does not have System.SerializableAttriute: " + t.ToString());
        }
    }

    /// <summary>
    /// Each element is written at the same index it had in the source array, passed to
    /// SaveArrayFieldToInterface together with the array's element type.
    /// </summary>
    static void SaveToDatabaseArray(DatabaseArrayIFC dbArrayIFC, System.Array array, Type elementType, int generation)
    {
        for (int i = 0; i < array.Length; i++)
        {
            var obj = array.GetValue(i);
            SaveArrayFieldToInterface(dbArrayIFC, elementType, obj, i, generation);
        }
    }

    /// <summary>
    /// The target array must already be sized to the stored count; this loop only fills it.
    /// </summary>
    static void LoadFromDatabaseArray(DatabaseArrayIFC dbArrayIFC, System.Array array, Type elementType, int generation)
    {
        for (int i = 0; i < array.Length; i++)
        {
            LoadArrayFieldFromInterface(dbArrayIFC, array, elementType, i, generation);
        }
    }

    static void SaveArrayFieldToInterface(DatabaseArrayIFC dbArrayIFC, Type elementType, object elementVal, int index, int generation)
    {
        // A null element writes nothing at its index.
        if (elementVal == null)
            return; //this saves us a lot of tests

        if (elementType == typeof(int))
        {
            dbArrayIFC.Set(index, (int)elementVal);
        }
        else if (elementType == typeof(float))
        {
            dbArrayIFC.Set(index, (float)elementVal);
        }
        else if (elementType == typeof(string))
        {
            dbArrayIFC.Set(index, elementVal as string);
        }
        else if (elementType == typeof(bool))
        {
            dbArrayIFC.Set(index, (bool)elementVal);
        }
        else if (elementType == typeof(byte[]))
        {
            dbArrayIFC.Set(index, elementVal as byte[]);
        }
        else if (elementType == typeof(double))
        {
            dbArrayIFC.Set(index, (double)elementVal);
        }
        else if (elementType == typeof(long))
        {
            dbArrayIFC.Set(index, (long)elementVal);
        }
        else if (elementType == typeof(uint))
        {
            dbArrayIFC.Set(index, (uint)elementVal);
        }
        else if (elementType == typeof(DateTime))
        {
            dbArrayIFC.Set(index, (DateTime)elementVal);
        }
        else if (elementType.BaseType == typeof(System.Array))
        {
            DatabaseArray subDBArray = new DatabaseArray();
            DatabaseArrayIFC subDBArrayIFC = new DatabaseArrayIFC(subDBArray);

            System.Array subArray = elementVal as System.Array;
            SaveToDatabaseArray(subDBArrayIFC, subArray, elementType.GetElementType(), generation);
            
            dbArrayIFC.Set(index, subDBArray);
        }
        else if (elementType == typeof(DatabaseObject))
        {
            dbArrayIFC.Set(index, (DatabaseObject)elementVal);
        }
        else if (elementType == typeof(AssetManagerRef))
        {
            // In arrays, ManagedEntryRef is stored as its id, because no RequireType attribute is
            // read for elements. LoadArrayFieldFromInterface rebuilds the ref from that int.
            dbArrayIFC.Set(index, ((AssetManagerRef)elementVal).guid);
        }
        else if (elementType == typeof(ManagedEntryRef))
        {
            dbArrayIFC.Set(index, ((ManagedEntryRef)elementVal).id);
        }
        else if (elementType.IsEnum)
        {
            dbArrayIFC.Set(index, (int)elementVal);
        }
        else if (System.Attribute.GetCustomAttribute(elementType, typeof(System.SerializableAttribute)) != null) //to be serializable, needs the attribute
        {
            // Each serializable array element gets its own DatabaseObject, saved with the depth
            // raised by one.
            var subIfc = new DatabaseObject();
            var subDBObjectIFC = new DatabaseObjectIFC(subIfc);
            LoopOverFields(SaveFieldToInterface, subDBObjectIFC, elementVal, generation + 1, false);

            dbArrayIFC.Set(index, subIfc);
        }
        else
        {
            GeneratedPlugin.DebugLogError("Cannot create index on database array: Type does not have System.SerializableAttriute: " + elementType.ToString());
        }
    }

    static void LoadArrayFieldFromInterface(DatabaseArrayIFC dbArrayIFC, System.Array array, Type elementType, int index, int generation)
    {
        if (elementType == typeof(int))
        {
            array.SetValue(dbArrayIFC.GetInt(index), index);
        }
        else if (elementType == typeof(ManagedEntryRef))
        {
            // Rebuilds the ref from the int id written by SaveArrayFieldToInterface.
            array.SetValue(new ManagedEntryRef(dbArrayIFC.GetInt(index)), index);
        }
        else if (elementType == typeof(float))
        {
            array.SetValue(dbArrayIFC.GetFloat(index), index);
        }
        else if (elementType == typeof(string))
        {
           array.SetValue(dbArrayIFC.GetString(index), index);
        }
        else if (elementType == typeof(AssetManagerRef))
        {
            array.SetValue((AssetManagerRef)dbArrayIFC.GetString(index), index);
        }
        else if (elementType == typeof(bool))
        {
            array.SetValue(dbArrayIFC.GetBool(index), index);
        }
        else if (elementType == typeof(byte[]))
        {
            array.SetValue(dbArrayIFC.GetBytes(index), index);
        }
        else if (elementType == typeof(double))
        {
            array.SetValue(dbArrayIFC.GetDouble(index), index);
        }
        else if (elementType == typeof(long))
        {
            array.SetValue(dbArrayIFC.GetLong(index), index);
        }
        else if (elementType == typeof(uint))
        {
            array.SetValue(dbArrayIFC.GetUInt(index), index);
        }
        else if (elementType == typeof(DateTime))
        {
            array.SetValue(dbArrayIFC.GetDateTime(index), index);
        }
        else if (elementType.BaseType == typeof(System.Array))
        {
            // Jagged arrays such as int[][] load recursively, one inner array per element. A
            // missing inner array becomes a null element.
            DatabaseArray subDbArray = dbArrayIFC.GetArray(index);
            if (subDbArray != null)
            {
                DatabaseArrayIFC subDBArrayIFC = new DatabaseArrayIFC(subDbArray);
                Type subElementType = elementType.GetElementType();
                System.Array subArr = System.Array.CreateInstance(subElementType, subDbArray.Count);
                LoadFromDatabaseArray(subDBArrayIFC, subArr, subElementType, generation);
                array.SetValue(subArr, index);
            }
            else
                array.SetValue(null, index);
        }
        else if (elementType.IsEnum)
        {
            array.SetValue(Enum.ToObject(elementType, dbArrayIFC.GetInt(index)), index);
        }
        else if (System.Attribute.GetCustomAttribute(elementType, typeof(System.SerializableAttribute)) != null) //to be serializable, needs the attribute
        {
            object elementVal;
            // Same rebuild as for object fields: each element gets a fresh instance, or null where
            // nothing was stored.
            DatabaseObject dbObjSub = dbArrayIFC.GetObject(index);
            if (dbObjSub != null) //could be empty because saved as empty on database
            {
                DatabaseObjectIFC subDbObjIFC = new DatabaseObjectIFC(dbObjSub);
                elementVal = Activator.CreateInstance(elementType);
                LoopOverFields(LoadFieldFromInterface, subDbObjIFC, elementVal, generation + 1, false);
                array.SetValue(elementVal, index);
            }
            else
            {
                array.SetValue(null, index);
            }
        }
        else
        {
            GeneratedPlugin.DebugLogError("Cannot load field from database array: Type does not have System.SerializableAttriute: " + elementType.ToString());
        }
    }
}
