/*
 * Forwards every call for the wap_myAccount table to a data-access object built for a named
 * instance, with no checks or logic of its own. The constructor must run first, since it creates
 * the only DAL instance the methods use. Models, filter text and paging arguments pass through
 * unchanged, so results, nulls and exceptions are whatever the DAL gives.
 */
using System.Data;
using BralaRia.ClassManager.Model;
using BralaRia.ClassManager.DAL;
using System.Collections.Generic;
namespace BralaRia.ClassManager.BLL
{
	/// <summary>
    /// 数据访问类:wap_myAccount
    /// </summary>
	public class wap_myAccount_BLL
	{
       	/// <summary>
       	/// Readonly and set once in the constructor; every method below goes through it.
       	/// </summary>
       	private readonly BralaRia.ClassManager.DAL.wap_myAccount_DAL dal=null;
        /// <summary>
        /// Static, so each new instance overwrites the value seen by all instances, and the last
        /// name passed wins.
        /// </summary>
        private static string _InstanceName = "";
        public wap_myAccount_BLL(string InstanceName)
        {
            _InstanceName = InstanceName;
            dal=new BralaRia.ClassManager.DAL.wap_myAccount_DAL(InstanceName);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(BralaRia.ClassManager.Model.wap_myAccount_Model model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(BralaRia.ClassManager.Model.wap_myAccount_Model model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(long id)
		{
			dal.Delete( id);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public BralaRia.ClassManager.Model.wap_myAccount_Model GetModel(long id)
		{
			return dal.GetModel(id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public  int  GetListCount(string strWhere)
		{
			return dal.GetListCount(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
 
       /// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// An empty filter makes the DAL add no where clause, so this returns every row of the
			// table.
			return GetList("");
		}
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, int OrderType, string strWhere)
        {
            return dal.GetList(PageSize, PageIndex, OrderType, strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(long PageSize, long PageIndex, string strWhere, string ShowFldName, string OrderfldName, long TotalCount, int OrderType)
        {
            return dal.GetList(PageSize, PageIndex, strWhere, ShowFldName, OrderfldName, TotalCount, OrderType);
        }
        /// <summary>
        /// Unlike the DataSet overloads, this gives typed rows, and it gives null rather than an
        /// empty list when the page has no rows.
        /// </summary>
        public  List<wap_myAccount_Model> GetListVo(long PageSize, long PageIndex, string strWhere, string ShowFldName, string OrderfldName, long TotalCount, int OrderType)
        {
            return dal.GetListVo(PageSize, PageIndex, strWhere, ShowFldName, OrderfldName, TotalCount, OrderType);
        }
	}
}
