/*
 * Loads serialized tables from files through a pluggable resource type. Each load creates a fresh
 * ResourceIOAdapter, opens the file, and hands the stream to ReadTable. ReadTable deserializes it
 * with the injected ISerializer, and then the resource is closed. LoadTableByAttribute derives the
 * file name from the table type. LoadTables uses reflection to call it once per public field or
 * settable property of a container object, and assigns each table that loads.
 */
using System;
using System.IO;
using System.Reflection;

using Core;

namespace Core.Utility
{
    /// <summary>
    /// Reads files from disk and remembers only the most recently opened stream, so Close acts on
    /// the last Open or OpenText call.
    /// </summary>
    public class FileResource : Core.IResource
    {
        Stream stream = null;
        public Stream Open(string path)
        {
            stream = File.OpenRead(path);
            return stream;
        }

        public string OpenText(string path)
        {
            StreamReader reader = File.OpenText(path);
            // Keeping the reader's base stream lets a later Close release the file even though the
            // text has already been returned.
            stream = reader.BaseStream;
            return reader.ReadToEnd();
        }

        public void Close()
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }
    }

    public class TableStreamReader
    {
        /// <summary>
        /// A null result from the serializer is reported as DeserializeError; any exception it
        /// throws propagates to the caller.
        /// </summary>
        public static TableResult ReadTable<T>(Stream stream, ISerializer serializer, ref T table)
        {
            table = serializer.Deserialize<T>(stream);
            if (table == null)
                return TableResult.DeserializeError;

            return TableResult.OK;
        }
    }

    public class TableReader<ResourceIOAdapter> : TableStreamReader where ResourceIOAdapter : IResource, new()
    {
        public ISerializer serializer;

        TableReader() { } // Private로 해서, 빈 콘스트럭터 숨김

        public TableReader(ISerializer serializer)
        {
            this.serializer = serializer;
        }

        // 특정 테이블을 로드
        public TableResult LoadTable<T>(string filename, ref T table)
        {
            TableResult result = TableResult.OK;
            long loadedBytes = 0;
            try
            {
                ResourceIOAdapter resource = new ResourceIOAdapter();
                Stream stream = resource.Open(filename);
                if (stream == null)
                {
                    throw new Exception("Cannot load. fileame=" + filename);
                }
                loadedBytes = stream.Length;
                result = ReadTable(stream, serializer, ref table);
                resource.Close();
            }
            catch (Exception)
            {
                Core.Debug.LogError("\t| LoadTable<T>: failed! filename=" + filename);
                throw;
            }
            if (result != TableResult.OK)
                Core.Debug.LogError("\t| ReadTable<" + typeof(T) + "> Error: " + result);
            return result;
        }

        // 특정 테이블을 class 네임에 따라 로드
        public TableResult LoadTableByAttribute<T>(string path, ref T table)
        {
            Type tableType = typeof(T);
            // The file name is the type name with every "Table" removed, plus an extension:
            // ItemTable gives Item.bytes, or Item.l10n.bytes when the namespace contains ".L10N".
            // T must be declared in a namespace, because Namespace is read without a null check.
            string fileName = tableType.Namespace.Contains(".L10N") ? tableType.Name.Replace("Table", string.Empty) + ".l10n.bytes" : tableType.Name.Replace("Table", string.Empty) + ".bytes";
            string filePath = path != null ? System.IO.Path.Combine(path, fileName) : fileName;
            return LoadTable(filePath, ref table);
        }

        // 특정 테이블을 member에 따라 로드
        private TableResult LoadTableMember<T>(string path, T tables, Type memberType, MethodInfo loadMethod, ref object table)
        {
            TableResult result = TableResult.UnknownError;

            // meber's loader method args setting
            MethodInfo member_loadMethod = loadMethod.MakeGenericMethod(memberType);
            object[] member_args =
            {
                path,
                Activator.CreateInstance(memberType)
            };

            // invoke load method
            result = (TableResult)member_loadMethod.Invoke(this, member_args);
            // Invoke writes a ref argument back into the args array, so the loaded table is read
            // from slot 1 rather than from the instance created above. Member types need a public
            // parameterless constructor for Activator.CreateInstance.
            table = member_args[1];
            return result;
        }

        // 테이블 일괄 로드
        public int LoadTables<T>(string path, T tables)
        {
            int failCount = 0;
            int successCount = 0;
            object table = null;
            // The method is looked up by name. Exceptions from the invoked load arrive wrapped in
            // TargetInvocationException and end the whole batch instead of counting as failures.
            MethodInfo loadTableMethod = GetType().GetMethod("LoadTableByAttribute");

            // fields
            var fields = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo info in fields)
            {
                TableResult result = LoadTableMember(path, tables, info.FieldType, loadTableMethod, ref table);
                if (result == TableResult.OK)
                {
                    info.SetValue(tables, table);
                    successCount++;
                }
                if (result != TableResult.OK)
                {
                    failCount++;
                }
            }

            // properties
            var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo info in properties)
            {
                // Only properties with a public setter are loaded; read-only ones are neither
                // counted nor touched.
                if (info.GetSetMethod() != null)
                {
                    TableResult result = LoadTableMember(path, tables, info.PropertyType, loadTableMethod, ref table);
                    if (result == TableResult.OK)
                    {
                        info.SetValue(tables, table, null);
                        successCount++;
                    }
                    if (result != TableResult.OK)
                    {
                        failCount++;
                    }
                }
            }

            // Returns failures minus successes, so a negative value means most members loaded: 5
            // loaded and 1 failed gives -4, and 0 means equal counts or no members.
            return failCount - successCount;
        }
    }
}
