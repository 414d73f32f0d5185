// Stand-in for the Sdkbox IAP billing plugin, written from the game's callers: reports to the wired events; answers unpaid.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Sdkbox
{
	public class Product
	{
		public string name;
		public string price;
	}

	public class IAP : MonoBehaviour
	{
		public UnityEvent<bool> onInitialized = new UnityEvent<bool>();
		public UnityEvent<Product> onSuccess = new UnityEvent<Product>();
		public UnityEvent<Product, string> onFailure = new UnityEvent<Product, string>();
		public UnityEvent<Product> onCanceled = new UnityEvent<Product>();
		public UnityEvent<Product> onRestored = new UnityEvent<Product>();
		public UnityEvent<Product[]> onProductRequestSuccess = new UnityEvent<Product[]>();
		public UnityEvent<string> onProductRequestFailure = new UnityEvent<string>();
		public UnityEvent<string> onRestoreComplete = new UnityEvent<string>();

		static readonly HashSet<string> paid = new HashSet<string>();

		static IAP() { Host.ResetHooks += paid.Clear; }

		static readonly (string, string)[] items = { ("gift_package", "$3.99"), ("Car1", "$0.99"), ("Car2", "$1.99"), ("Car3", "$4.99") };

		// tests only: marks a product as paid by the store
		public static void SetPaid(string name) => paid.Add(name);

		static Product Get(string n) => new Product { name = n, price = items.FirstOrDefault(p => p.Item1 == n).Item2 };

		void Start()
		{
			onInitialized.Invoke(true);
			getProducts();
		}

		public void getProducts() => onProductRequestSuccess.Invoke(items.Select(p => Get(p.Item1)).ToArray());

		public void refresh() => getProducts();

		/// <summary>
		/// This stub answers at once, with onSuccess only for names passed to SetPaid and onFailure
		/// for all others, where the real plugin waits for the store's reply.
		/// </summary>
		public void purchase(string name)
		{
			Debug.Log("Sdkbox: purchase " + name);
			if (paid.Contains(name)) onSuccess.Invoke(Get(name));
			else onFailure.Invoke(Get(name), "payment not made");
		}

		public void restore()
		{
			foreach (var p in items)
				if (paid.Contains(p.Item1)) onRestored.Invoke(Get(p.Item1));
			onRestoreComplete.Invoke("restore complete");
		}
	}
}
