// The cart window lives in PrideLor.Client.Logic.Mall; the screens name it without that namespace.
global using CartControl = PrideLor.Client.Logic.Mall.CartControl;
global using CartGoodsPrice = PrideLor.Client.Logic.Mall.CartGoodsPrice;
