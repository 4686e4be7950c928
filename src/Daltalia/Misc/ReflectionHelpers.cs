/*
 * Compares and copies objects member by member through reflection. The BindingFlags choose which
 * fields and properties take part, and the default is public instance members. Comparison requires
 * exactly matching runtime types and applies object.Equals to each field and property value.
 * Reference-type members therefore count as equal only if their own Equals says so, which is by
 * reference unless overridden. Copying creates a new instance of the source's runtime type and
 * assigns each member value as is, so the copy is shallow and shares referenced objects with the
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Daltalia.Misc
{
public static class ReflectionHelpers
{
	#region Variables

	public const BindingFlags DefaultBindingFlags = BindingFlags.Instance | BindingFlags.Public;

	#endregion
	#region Copy

	public static bool CompareArray< T >( IEnumerable< T > src, IEnumerable< T > dst, BindingFlags bindingFlags )
	{
		// Count and ToArray each enumerate the sequences, so lazy sources are walked twice.
		if( src.Count() != dst.Count() )
			return false;
		var srcList = src.ToArray();
		var dstList = dst.ToArray();

		// Items are compared pairwise by position, so the same elements in a different order
		// compare unequal.
		for( int i = 0; i < srcList.Length; i++ )
		{
			T srcItem = srcList[ i ];
			T dstItem = dstList[ i ];
			if( CompareMembers( srcItem, dstItem, bindingFlags ) == false )
				return false;
		}
		return true;
	}

	public static bool CompareArray< T >( IEnumerable< T > src, IEnumerable< T > dst )
	{
		return CompareArray( src, dst, DefaultBindingFlags );
	}

	public static bool CompareMembers< T >( T src, T dst, BindingFlags bindingFlags )
	{
		// Calling GetType on a null src throws; the exact type match means a derived instance
		// never equals its base.
		Type srcType = src.GetType();
		if( srcType != dst.GetType())
			return false;

		var unequaledFields = from field in srcType.GetFields( bindingFlags )
		                      let srcVal = field.GetValue( src )
		                      let dstVal = field.GetValue( dst )
		                      where Equals( srcVal, dstVal ) == false
		                      select srcVal;
		// Any stops at the first differing field, so property values are only read when all fields
		// match.
		if( unequaledFields.Any() )
			return false;

		var unequaledProperties = from prop in srcType.GetProperties( bindingFlags )
		                      let srcVal = prop.GetValue( src, null )
		                      let dstVal = prop.GetValue( dst, null )
		                      where Equals( srcVal, dstVal ) == false
		                      select srcVal;
		return unequaledProperties.Any() == false;
	}

	public static IEnumerable< T > CopyArray< T >( IEnumerable< T > src, BindingFlags bindingFlags )
	{
		// ToList runs the copies immediately rather than lazily on each enumeration.
		return src.Select( _ => CopyObject( _, bindingFlags ) ).ToList();
	}

	public static IEnumerable< T > CopyArray< T >( IEnumerable< T > src )
	{
		return CopyArray( src, DefaultBindingFlags );
	}

	public static void CopyMembers< T >( T src, T dst, BindingFlags bindingFlags )
	{
		Type type = src.GetType();
		if( type != dst.GetType())
			throw new ArgumentException( "Source type must match destination type" );

		foreach( FieldInfo fieldInfo in type.GetFields( bindingFlags ))
		{
			object fieldValue = fieldInfo.GetValue( src );
			fieldInfo.SetValue( dst, fieldValue );
		}

		foreach( PropertyInfo propInfo in type.GetProperties( bindingFlags ))
		{
			// Read-only, write-only and indexed properties are skipped, because copying them would
			// need both accessors and no index arguments.
			if( !propInfo.CanRead || !propInfo.CanWrite || propInfo.GetIndexParameters().Length > 0 )
				continue;
			object propValue = propInfo.GetValue( src, null );
			propInfo.SetValue( dst, propValue, null );
		}
	}

	public static T CopyObject< T >( T src, BindingFlags bindingFlags )
	{
		// Activator.CreateInstance(Type) needs a parameterless constructor on the runtime type and
		// throws MissingMethodException otherwise.
		var dst = (T) Activator.CreateInstance( src.GetType() );
		CopyMembers( src, dst, bindingFlags );
		return dst;
	}

	#endregion
}
}
