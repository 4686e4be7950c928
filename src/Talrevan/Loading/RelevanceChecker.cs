/*
 * Decides whether a local package is current, inside a coroutine. It compares the md5 value stored
 * in the package's bindesc.xml with the value GetRemoteMd5 reports for the package URL. It reports
 * Okay, Fail or Error, together with the asset id, to OnCheckFinish.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Talrevan.Loading
{

	public class RelevanceChecker : MonoBehaviour {

		public delegate void _checkedDelegate(RelevanceResult result, string assetId);
		public _checkedDelegate OnCheckFinish ; 
		public void StartCheck(string descUrl, string savingPath, string assetId)
		{
			StartCoroutine(Checking(descUrl, savingPath, assetId));
		}

		private IEnumerator Checking(string descUrl, string savingPath, string assetId)
		{			
			string binDescPath = savingPath+"/bindesc.xml";			
			// A missing description file counts as out of date. This case is reported before the
			// coroutine's first yield, so it happens inside StartCheck itself.
			if (!File.Exists(binDescPath))
			{
				if (OnCheckFinish != null)
				{
					OnCheckFinish(RelevanceResult.Fail, assetId);
				}
				yield break;
			}
			DistributiveDesc desc = DistributiveDesc.Load(binDescPath);
			// Only the first entry of the description is compared.
			string localMd5 = desc.Data[0].md5;
			GetRemoteMd5 remote = new GetRemoteMd5();
			int size;
			string serverMd5;
			remote.In(descUrl, out size, out serverMd5);

			while (remote.UpdateProgress(out size, out serverMd5))
			{
				yield return null;
			}

			// A failed lookup reports Error rather than Fail, which lets callers keep the local
			// copy usable.
			if (remote.error)
			{
				OnCheckFinish(RelevanceResult.Error, assetId);
				yield break;
			}
			if (serverMd5 == localMd5)
			{
				OnCheckFinish(RelevanceResult.Okay, assetId);
			}
			else
			{				
				OnCheckFinish(RelevanceResult.Fail, assetId);
			}
			
		}

	}
}
